namespace Torbevik.GameLogic
{
	/// <summary>
	/// Solo practice against the best play: position with one player, whose score is kept apart
	/// from the board total.
	/// </summary>
	[System.Serializable]
	public class DuplicateGame : GameSession, System.ICloneable
	{
		private int playerScore = 0;
		public int PlayerScore
		{
			get { return playerScore; }
		}

		public DuplicateGame(RuleSettings ruleSettings, System.Random random)
			: base()
		{
			CurrentGamePosition = new Torbevik.GameLogic.GamePosition(1, 0, ruleSettings);
			// Fills the rack of player 0 before the first move.
			Draw initialDraw = CurrentGamePosition.RandomDraw(0, random);
			CurrentGamePosition.ExecuteAction(initialDraw);
		}

		/// <summary>
		/// The board always takes bestActualMove; the player only earns moveToUse's score.
		/// </summary>
		public void NextMove(BoardMove moveToUse, BoardMove bestActualMove, System.Random random)
		{
			// If the computer missed the move, it will have passed
			if (bestActualMove == null)
			{
				// It may also have exchanged
				if (CurrentGamePosition.Bag.Total < Torbevik.GameLogic.Rules.RackSize)
				{
					Torbevik.GameLogic.Action passAction = new Torbevik.GameLogic.Pass();
					passAction.PlayerNumber = CurrentGamePosition.PlayerTurn;
					CurrentGamePosition.ExecuteAction(passAction);
					// The same Pass is run three times in a row, to push the game toward its end
					// by consecutive passes.
					CurrentGamePosition.ExecuteAction(passAction);
					CurrentGamePosition.ExecuteAction(passAction);
				}
				else
				{
					Torbevik.GameLogic.Exchange exchangeAction = new Torbevik.GameLogic.Exchange();
					// Swaps the whole rack.
					exchangeAction.ExchangeString = CurrentGamePosition.Rack(CurrentGamePosition.PlayerTurn).ToString();
					exchangeAction.PlayerNumber = CurrentGamePosition.PlayerTurn;
					CurrentGamePosition.ExecuteAction(exchangeAction);
					// Refills the rack after the exchange; player 0 is the only player.
					Draw drawAction = CurrentGamePosition.RandomDraw(0, random);
					CurrentGamePosition.ExecuteAction(drawAction);
				}

				EndWhenPlayedOut();
				return;
			}

			if (moveToUse != null)
			{
				playerScore += moveToUse.Score;
			}
			if (bestActualMove != null)
			{
				CurrentGamePosition.ExecuteAction(bestActualMove);
			}
			EndWhenPlayedOut();
			// No refill once the best move has ended the game.
			if (!CurrentGamePosition.GameOver)
			{
				Torbevik.GameLogic.Draw action = CurrentGamePosition.RandomDraw(0, random);
				CurrentGamePosition.ExecuteAction(action);
			}
		}

		/// <summary>
		/// Ends the game once the bag and rack are played out, or after six scoreless turns. There
		/// is no opponent, so the rack adjustments are worth nothing; the rules without US rules
		/// want one for each of two players.
		/// </summary>
		private void EndWhenPlayedOut()
		{
			GamePosition position = CurrentGamePosition;
			if (position.GameEndingTurns < 6 && !(position.Bag.Empty && position.Rack(0).TileSet.Total == 0))
				return;
			ScoreFromRack end = new ScoreFromRack();
			end.PlayerNumber = 0;
			end.Tiles = position.Rack(0).TileSet.ToString();
			while (!position.GameOver)
				position.ExecuteAction(end);
		}

		public new object Clone()
		{
			DuplicateGame cloneGameSession = (DuplicateGame)base.MemberwiseClone();
			CloneElements(cloneGameSession);
			return cloneGameSession;
		}

		protected void CloneElements(DuplicateGame copy)
		{
			base.CloneElements(copy);
		}

		public override string Summary()
		{
			// Player 0's position score is the sum of the best moves, so it is the highest total
			// possible.
			return "Score: " + PlayerScore + " out of a possible " + CurrentGamePosition.Scores(0);
		}

		public override int CurrentVersion()
		{
			return 100;
		}
	}
}
