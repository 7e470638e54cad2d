/*
 * The outcome of a challenge. An empty PlayTiles means the play stood. Otherwise the record gives
 * the withdrawn play's position, direction and tiles, optionally with drawn tiles, and the score
 * holds the amount attached to it.
 */
namespace Torbevik.GameLogic
{
	[System.Serializable]
	public class ChallengeResult : Action
	{
		int score;
		public override int Score
		{
			get
			{ return score; }
			set { score = value; }
		}

		public override string ToString()
		{
			if (string.IsNullOrEmpty(playTiles))
			{
				return "Play acceptable";
			}
			else
			{
				return "Play disallowed (" + score + ")";
			}
		}

		public override string ToMinimalString()
		{
			if (string.IsNullOrEmpty(playTiles))
			{
				return "OK";
			}
			else
			{
				// Produces the form that NewAction parses, for example h 7 7 ABC, with the drawn
				// tiles added as a fifth item when there are any.
				return (horizontal ? "h" : "v") + " " + xPos + " " + yPos + " " + playTiles
					+ (string.IsNullOrEmpty(drawnTiles) ? "" : " " + drawnTiles);
			}
		}

		int xPos;
		public int XPos
		{
			get { return xPos; }
			set { xPos = value; }
		}

		int yPos;
		public int YPos
		{
			get { return yPos; }
			set { yPos = value; }
		}

		bool horizontal;
		public bool Horizontal
		{
			get { return horizontal; }
			set { horizontal = value; }
		}

		string playTiles;
		public string PlayTiles
		{
			get { return playTiles; }
			set { playTiles = value; }
		}

		string drawnTiles;
		public string DrawnTiles
		{
			get { return drawnTiles; }
			set { drawnTiles = value; }
		}

		internal static Action NewAction(int playerNumber, string eventString, int score)
		{
			ChallengeResult action = new ChallengeResult();
			action.Score = score;
			action.PlayerNumber = playerNumber;
			// The literal OK leaves PlayTiles null, which both string forms read as an accepted
			// play.
			if (eventString != "OK")
			{
				string[] eventItems = eventString.Split(' ');

				action.Horizontal = (eventItems[0].Equals("h"));
				action.XPos = int.Parse(eventItems[1]);
				action.YPos = int.Parse(eventItems[2]);
				action.PlayTiles = eventItems[3];
				if (eventItems.Length > 4)
				{
					action.DrawnTiles = eventItems[4];
				}
			}
			return action;
		}
	}
}
