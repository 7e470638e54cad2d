/*
 * A player's loss by forfeit, with the reason text as both its display form and its minimal form;
 * it scores nothing and ignores score assignments.
 */
namespace Torbevik.GameLogic
{
	[System.Serializable]
	public class Forfeit : Action
	{
		string reason;

		public override int Score
		{
			get { return 0; }
			set { }
		}

		public override string ToString()
		{
			return reason;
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

		internal static Action NewAction(int playerNumber, string _reason)
		{
			Forfeit action = new Forfeit();
			action.PlayerNumber = playerNumber;
			action.Reason = _reason;
			return action;
		}
	}
}
