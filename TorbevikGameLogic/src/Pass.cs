/*
 * A passed turn; ToString always shows Pass, while the minimal form gives the stored reason, such
 * as Turn lost under double challenge. Its score is zero and setting one throws.
 */
namespace Torbevik.GameLogic
{
	[System.Serializable]
	public class Pass : GameMove
	{
		private string reason = "Pass";
		public override int Score
		{
			get { return 0; }
			set { throw new GameError("Tried to set score on pass action"); }
		}

		public override string ToString()
		{
			return "Pass";
		}

		public override string ToMinimalString()
		{
			return reason;
		}

		public string Reason
		{
			get { return reason; }
			set { reason = value; }
		}

		internal static Action NewAction(int playerNumber, string eventString)
		{
			Pass newaction = new Pass();
			newaction.PlayerNumber = playerNumber;
			newaction.Reason = eventString;
			return newaction;
		}
	}
}
