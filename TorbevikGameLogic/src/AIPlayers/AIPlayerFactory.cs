/*
 * Turns an AIPlayerSelection into a newly built computer player, with a fresh object on every
 * call.
 */
namespace Torbevik.GameLogic.AIPlayers
{
    public static class AIPlayerFactory
    {
        /// <summary>
        /// Returns null for None.
        /// </summary>
        public static AIPlayer NewAIPlayer(AIPlayerSelection selection)
        {
            switch (selection)
            {
                case AIPlayerSelection.MaximumScore:
                    return new MaximumScorePlayer();
                // None, and any other value without a case of its own, ends up here, so callers
                // must handle null.
                default:
                    return null;
            }
        }
    }
}
