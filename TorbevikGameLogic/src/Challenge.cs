/*
 * A challenge against the previous play; it scores nothing, ignores score assignments and stores
 * no text, so its minimal form is a dash.
 */
namespace Torbevik.GameLogic
{
	[System.Serializable]
	public class Challenge : GameMove
	{
		public override int Score
		{
			get { return 0; }
			set { }
		}

		public override string ToString()
		{
			return "Challenge";
		}

		public override string ToMinimalString()
		{
			return "-";
		}

		internal static Action NewAction(int playerNumber)
		{
			Challenge action = new Challenge();
			action.PlayerNumber = playerNumber;
			return action;
		}
	}
}
