using System;
using System.Collections.Generic;

namespace Torbevik.GameLogic
{
    /// <summary>
    /// A position that keeps every action it has executed, in order, so it can be replayed.
    /// </summary>
    [Serializable]
    public class GamePosition : GamePositionWithoutHistory
    {
        private List<Action> history = new List<Action>();
        public List<Action> History
        {
            get { return history; }
        }

        public GamePosition(int numberPlayers, int initialPlayer, RuleSettings ruleSettings)
            : base(numberPlayers, initialPlayer, ruleSettings)
        {
        }

        /// <summary>
        /// An action that throws is not recorded.
        /// </summary>
        public override void ExecuteAction(Action action)
        {
            base.ExecuteAction(action);
            history.Add(action);
        }

        /// <summary>
        /// The copy gets its own history list, holding the same actions.
        /// </summary>
        public new object Clone()
        {
            GamePosition copy = (GamePosition)base.Clone();
            copy.history = new List<Action>(history);
            return copy;
        }
    }
}
