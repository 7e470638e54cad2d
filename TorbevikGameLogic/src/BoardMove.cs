/*
 * A tile placement on the board, holding a start column and row, a direction, the word and the
 * score, plus an optional leave and invalid-word text. It prints itself in two ways: a readable
 * board coordinate with the score, and a compact form that NewAction parses back, with the score
 * carried separately.
 */
namespace Torbevik.GameLogic
{
	[System.Serializable]
	public class BoardMove : GameMove, System.ICloneable
	{
		private int xPos;
		public int XPos
		{
			get { return xPos; }
			set { xPos = value; }
		}

		private int yPos;
		public int YPos
		{
			get { return yPos; }
			set { yPos = value; }
		}

		private bool horizontal;
		public bool Horizontal
		{
			get { return horizontal; }
			set { horizontal = value; }
		}

		private int score;
		public override int Score
		{
			get { return score; }
			set { score = value; }
		}

		private string wordToPlay;
		public string WordToPlay
		{
			get { return wordToPlay; }
			set { wordToPlay = value; }
		}

		private TileSet leave; 
		public TileSet Leave
		{
			get { return leave; }
			set { leave = value; }
		}

		private string invalidWordsString;
		public string InvalidWordsString
		{
			get { return invalidWordsString; } 
			set { invalidWordsString = value; }
		}

		public string LocationString()
		{
			// Horizontal plays put the row letter first and vertical plays put the column number
			// first: with xPos 7 and yPos 7 this gives H8 across and 8H down.
			if (horizontal)
			{
				return "" + (char)('A' + yPos) + (xPos+1);
			}
			else
			{
				return "" + (xPos+1) + (char)('A' + yPos);
			}
		}

		public override string ToString()
		{
			return LocationString() + " " + wordToPlay + " (" + score + ")";
		}

		public override string ToMinimalString()
		{
			// Writes the h/v, x, y, word order that NewAction reads back; the score is left out.
			return (horizontal ? "h" : "v") + " " + xPos + " " + yPos + " " + wordToPlay;
		}

		public override string ToStringAndLeave()
		{
			if (leave == null)
			{
				return ToString();
			}
			else
			{
				return ToString() + " " + leave;
			}
		}

		public override object Clone()
		{
			BoardMove newMove = (BoardMove)this.MemberwiseClone();
			if (leave != null)
			{
				// The leave TileSet is cloned so that the copy's leave can change without
				// affecting this move.
				newMove.leave = (TileSet)leave.Clone();
			}
			if (wordToPlay != null)
			{
				newMove.wordToPlay = (string)wordToPlay.Clone();
			}
			if (invalidWordsString != null)
			{
				newMove.invalidWordsString = (string)invalidWordsString.Clone();
			}

			return newMove;
		}

		internal static Action NewAction(int playerNumber, string eventString, int score)
		{
			BoardMove move = new BoardMove();
			move.PlayerNumber = playerNumber;
			move.Score = score;
			// Expects four space-separated items; a missing item or a non-numeric position throws.
			string[] eventItems = eventString.Split(' ');

			move.horizontal = (eventItems[0].Equals("h"));
			move.xPos = int.Parse(eventItems[1]);
			move.yPos = int.Parse(eventItems[2]);
			move.wordToPlay = eventItems[3];

			return move;
		}
	}
}
