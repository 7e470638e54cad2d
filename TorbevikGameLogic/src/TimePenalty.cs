/*
 * A clock penalty whose amount lives in Score; the minimal form is a dash because NewAction
 * receives the amount as a separate score.
 */
namespace Torbevik.GameLogic
{
	[System.Serializable]
	public class TimePenalty : Action
	{
		int score;

		public override int Score
		{
			get { return score; }
			set { score = value; }
		}

		public override string ToString()
		{
			return "Penalty " + Score.ToString();
		}

		public override string ToMinimalString()
		{
			return "-";
		}

		internal static Action NewAction(int playerNumber, int score)
		{
			TimePenalty action = new TimePenalty();
			action.PlayerNumber = playerNumber;
			action.Score = score;
			return action;
		}
	}
}
