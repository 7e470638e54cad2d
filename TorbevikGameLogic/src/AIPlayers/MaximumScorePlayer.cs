using System.Collections.Generic;

namespace Torbevik.GameLogic.AIPlayers
{
    /// <summary>
    /// Plays the highest-scoring valid move, the first one found on a tie, and passes when there
    /// is none.
    /// </summary>
    [System.Serializable]
    public class MaximumScorePlayer : AIPlayer
    {
        public MaximumScorePlayer()
        {
            Name = "Maximum score";
        }

        public override Action SelectMove(GamePositionWithoutHistory gamePosition, IEnumerable<GameMove> moveList)
        {
            GameMove best = null;
            foreach (GameMove move in moveList)
            {
                if (best == null || move.Score > best.Score)
                {
                    best = move;
                }
            }
            if (best == null)
            {
                best = new Pass();
                best.PlayerNumber = gamePosition.PlayerTurn;
            }
            return best;
        }
    }
}
