/*
 * An end-of-game adjustment for tiles left on a rack, holding the points and the tile text.
 * Positive scores print with a plus sign, so a credit of 5 for AB shows as +5 (AB) and a debit
 * shows as -5 (AB).
 */
namespace Torbevik.GameLogic
{
	[System.Serializable]
	public class ScoreFromRack : Action
	{
		int score;

		string tiles;

		public override int Score
		{
			get { return score; }
			set { score = value; }
		}

		public string Tiles
		{
			get { return tiles; }
			set { tiles = value; }
		}

		public override string ToString()
		{
			if (Score > 0)
			{
				return "+" + Score + " (" + Tiles + ")";
			}
			else
			{
				return Score + " (" + Tiles + ")";
			}
		}

		public override string ToMinimalString()
		{
			return Tiles;
		}

		internal static Action NewAction(int playerNumber, string eventString, int score)
		{
			ScoreFromRack action = new ScoreFromRack();
			action.PlayerNumber = playerNumber;
			action.Score = score;
			action.Tiles = eventString;
			return action;
		}
	}
}
