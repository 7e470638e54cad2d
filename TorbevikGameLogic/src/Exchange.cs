/*
 * Returning tiles to the bag, held as the text of the exchanged tiles. Its score is always zero
 * and setting one throws. The opponent's view gives only the count, so exchanging three tiles
 * shows as Exchange 3.
 */
namespace Torbevik.GameLogic
{
	[System.Serializable]
	public class Exchange : GameMove
	{
		private string exchangeString;

		public override int Score
		{
			get { return 0; }
			set { throw new GameError("Tried to set score on exchange action"); }
		}

		public string ExchangeString
		{
			get { return exchangeString; }
			set { exchangeString = value; }
		}

		public override string ToString()
		{
			return "Exchange " + ToMinimalString();
		}

		public override string ToMinimalString()
		{
			return exchangeString;
		}

		public override string ToStringOpponentView()
		{
			return "Exchange " + ToMinimalString().Length;
		}

		internal static Action NewAction(int playerNumber, string eventString)
		{
			Exchange move = new Exchange();
			move.exchangeString = eventString;
			move.PlayerNumber = playerNumber;
			return move;
		}
	}
}
