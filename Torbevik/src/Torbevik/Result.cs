/*
 * Serializable holder that pairs a numeric score and its text form with a GameSession. Its
 * properties simply read and write backing fields.
 */
using System;
using Torbevik.GameLogic;

namespace Torbevik
{
    [Serializable]
    public class Result
    {
        float score; public float Score { get { return score; } set { score = value; } }
        string scoreString; public string ScoreString { get { return scoreString; } set { scoreString = value; } }
        GameSession gameSession; public GameSession GameSession { get { return gameSession; } set { gameSession = value; } }
    }
}
