namespace Torbevik.GameLogic
{
    /// <summary>
    /// One word formed by a play and the points it scores.
    /// </summary>
    [System.Serializable]
    public struct WordAndScore
    {
        public string word;
        public int score;
    }
}
