/*
 * A saved game holding the current position and its start time. Subclasses hide Clone with their
 * own version, and each calls its own CloneElements. That call chains down to this class's
 * version, which deep-copies the position through its Clone.
 */
namespace Torbevik.GameLogic
{
	[System.Serializable]
	public abstract class GameSession : PersistentObjects.Persistent
	{
		private GamePosition currentGamePosition;
		public GamePosition CurrentGamePosition
		{
			get { return currentGamePosition; }
			set { currentGamePosition = value; }
		}

		public GameSession()
			: base()
		{
			timeAndDateStarted = System.DateTime.Now;
		}

		public virtual string PlayerName(int playerNumber)
		{
			return "Player";
		}

		public string PlayerNameAndScore(int playerNumber)
		{
			// A session without a position, such as NullGameSession, shows an empty string here.
			if (CurrentGamePosition == null)
			{
				return "";
			}
			else
			{
				return PlayerName(playerNumber) + " (" + CurrentGamePosition.Scores(playerNumber) + ")";
			}
		}

		public new object Clone()
		{
			GameSession cloneGameSession = (GameSession)base.MemberwiseClone();
			CloneElements(cloneGameSession);
			return cloneGameSession;
		}

		protected void CloneElements(GameSession copy)
		{
			copy.currentGamePosition = (GamePosition)currentGamePosition.Clone();
		}

		private System.DateTime timeAndDateStarted;
		public System.DateTime TimeAndDateStarted
		{
			get { return timeAndDateStarted; }
		}

		public virtual string Summary()
		{
			return "No summary available";
		}

		/// <summary>
		/// Every session type shares this one file name.
		/// </summary>
		public static string Filename()
		{
			return "session.bin";
		}
	}
}
