/*
 * A two-player session that starts with player 0 to move and keeps nothing beyond the base
 * session's state; cloning deep-copies the position through the base class.
 */
namespace Torbevik.GameLogic
{
	[System.Serializable]
	public class RecreateGameSession : GameSession
	{
		public RecreateGameSession(RuleSettings ruleSettings)
			: base()
		{
			CurrentGamePosition = new Torbevik.GameLogic.GamePosition(2, 0, ruleSettings);
		}

		public new object Clone()
		{
			RecreateGameSession cloneGameSession = (RecreateGameSession)base.MemberwiseClone();
			CloneElements(cloneGameSession);
			return cloneGameSession;
		}

		protected void CloneElements(RecreateGameSession copy)
		{
			base.CloneElements(copy);
		}

		public override int CurrentVersion()
		{
			return 100;
		}
	}
}
