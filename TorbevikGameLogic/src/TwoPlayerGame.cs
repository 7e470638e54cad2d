/*
 * Runs a two-player game in which either seat may hold a computer player. NextMoves works out the
 * actions the rules force before anyone chooses a move: a lost turn, a challenge, end-of-game rack
 * scoring, a clock forfeit or penalty, and tile draws. ExecuteNextMoves keeps executing those
 * batches until none remain.
 */
using System.Collections.Generic;

namespace Torbevik.GameLogic
{
	[System.Serializable]
	public class TwoPlayerGame : GameSession, System.ICloneable
	{
		/// <summary>
		/// A null entry marks a seat played by the user, which PlayerName shows as You.
		/// </summary>
		AIPlayer[] players = new AIPlayer[2];

		public TwoPlayerGame(RuleSettings ruleSettings, int initialPlayer)
			: base()
		{
			CurrentGamePosition = new Torbevik.GameLogic.GamePosition(2, initialPlayer, ruleSettings);
		}

		public void SetAIPlayer(int playerNumber, AIPlayer aiPlayer)
		{
			players[playerNumber] = aiPlayer;
		}

		public AIPlayer GetAIPlayer(int playerNumber)
		{
			return players[playerNumber];
		}

		public override string PlayerName(int playerNumber)
		{
			AIPlayer ai = GetAIPlayer(playerNumber);
			if (ai != null)
			{
				return ai.ToString();
			}
			else
			{
				return "You";
			}
		}

		public static System.Collections.Generic.List<Action> NextMoves(System.Random random, GamePositionWithoutHistory gamePosition)
		{
			System.Collections.Generic.List<Action> actions = new System.Collections.Generic.List<Action>();
			// A finished game needs no automatic action, so the empty list is returned.
			if (!gamePosition.GameOver)
			{
				// Under double challenge, a challengeable last turn means this turn is lost
				if (gamePosition.LastTurnAllowableChallenge && gamePosition.RuleSettings.ChallengeMode == ChallengeMode.DoubleChallenge)
				{
					Pass action = new Torbevik.GameLogic.Pass();
					action.Reason = "Turn lost";
					action.TicksAtMoveTime = System.DateTime.Now.Ticks;
					action.PlayerNumber = gamePosition.PlayerTurn;
					actions.Add(action);
				}
				else if (gamePosition.ChallengedWords == null)
				{
					// Reached only when no challenge is pending; the flags decide whether the game
					// ends now and whether a challenge replaces the rack scoring.
					bool playerCantPlayAMove = false;
					bool gameIsNowOver = false;
					bool challenge = false;

					// The game ends after six game-ending turns, or once the bag is empty and
					// either rack has run out.
					if (gamePosition.GameEndingTurns >= 6 ||
						(gamePosition.Bag.Total == 0 && (gamePosition.Rack(0).TileSet.Total == 0 || gamePosition.Rack(1).TileSet.Total == 0)))
					{
						// Game will end now
						playerCantPlayAMove = true;
						gameIsNowOver = true;
					}

					// The last play is checked for invalid words when the game is ending or when
					// void challenge is in force; the first unknown word adds one Challenge and
					// stops the check.
					if (gameIsNowOver || gamePosition.RuleSettings.ChallengeMode == ChallengeMode.VoidChallenge)
					{
						// If the previous play holds an invalid word, execute a challenge
						if (gamePosition.LastPlayedWords != null)
						{
							foreach (WordAndScore wordAndScore in gamePosition.LastPlayedWords)
							{
								if (!gamePosition.RuleSettings.Dictionary.Exists(wordAndScore.word))
								{
									Action action = new Challenge();
									action.PlayerNumber = gamePosition.PlayerTurn;
									actions.Add(action);
									challenge = true;
									break;
								}
							}
						}
					}
					
					//Pile final points
					if (playerCantPlayAMove && !challenge)
					{
						// The player on turn pays for the tiles on their rack. With a rack worth
						// 5, other rules give -5 to that player and +5 to the opponent, while US
						// rules skip the debit and give the opponent 10.
						int playersTurn = gamePosition.PlayerTurn;
						int totalOfRack = 0;
						string rackString = gamePosition.Rack(playersTurn).TileSet.ToString();
						foreach (char val in rackString)
						{
							totalOfRack += Rules.Value(Tiles.AsciiToTile(val));
						}
						
						if (!gamePosition.RuleSettings.USRules)
						{
							//US players rules are that you don't pay for what's left on your own rack in this case, only what your opponent has
							ScoreFromRack debitAction = new ScoreFromRack();
							debitAction.PlayerNumber = playersTurn;
							debitAction.Score = -totalOfRack;
							debitAction.Tiles = rackString;
							actions.Add(debitAction);
						}
						
						ScoreFromRack creditAction = new ScoreFromRack();
						creditAction.PlayerNumber = 1 - playersTurn;
						if (gamePosition.RuleSettings.USRules)
						{
							creditAction.Score = totalOfRack * 2;
						}
						else
						{
							creditAction.Score = totalOfRack;
						}
						creditAction.Tiles = rackString;
						actions.Add(creditAction);
					}
				}
				else
				{
					// A pending challenge is settled here. If every challenged word exists, an
					// accepting result goes to the other player; otherwise the position's prepared
					// result for an invalid play is time-stamped and used.
					bool challengedMoveIsValid = LastMoveValid(gamePosition);
					if (challengedMoveIsValid)
					{
						ChallengeResult action = new ChallengeResult();
						action.PlayerNumber = 1 - gamePosition.PlayerTurn;
						action.TicksAtMoveTime = System.DateTime.Now.Ticks;
						actions.Add(action);
					}
					else
					{
						gamePosition.ChallengeResultIfInvalid.TicksAtMoveTime = System.DateTime.Now.Ticks;
						actions.Add(gamePosition.ChallengeResultIfInvalid);
					}
				}

				// Maintain Clock
				if (gamePosition.TicksAtLastMove != 0)
				{
					// Clock checks run only after a first move has been timed and only when the
					// rules set a time limit.
					if (gamePosition.RuleSettings.TimeOnClock.Ticks != 0)
					{
						long timeOnClockNow = gamePosition.TimeOnClockNow(gamePosition.PlayerTurn);
						// Being more than one minute past the allowance forfeits the game for the
						// player on turn.
						if (timeOnClockNow < System.TimeSpan.FromMinutes(-1).Ticks)
						{
							// Out of time to move => Forfeit
							Forfeit forfeitAction = new Forfeit();
							forfeitAction.PlayerNumber = gamePosition.PlayerTurn;
							forfeitAction.Reason = "ran out of time";
							forfeitAction.TicksAtMoveTime = System.DateTime.Now.Ticks;
							actions.Add(forfeitAction);
						}
						else if(timeOnClockNow < 0)
						{
							int penaltyForEachMinuteOver = 10;
							long ticksForMinute = System.TimeSpan.FromMinutes(1).Ticks;
							int timePenalties = (int)(penaltyForEachMinuteOver * ((timeOnClockNow - ticksForMinute) / ticksForMinute));
							int alreadyCharged = gamePosition.TimePenalties(gamePosition.PlayerTurn);
							if (timePenalties < alreadyCharged)
							{
								int penaltyToCharge = timePenalties - alreadyCharged;
								TimePenalty action = new TimePenalty();
								action.Score = penaltyToCharge;
								action.PlayerNumber = gamePosition.PlayerTurn;
								actions.Add(action);
							}
						}
					}
				}

				// Draw a tile if necessary
				for (int x = 0; x != gamePosition.NumberPlayers; ++x)
				{
					// Tries the player on turn first and then wraps round: with player 1 on turn,
					// player 1 is tried first, then player 0.
					int playerNumberToDraw = (gamePosition.PlayerTurn + x) % gamePosition.NumberPlayers;
					Draw action = gamePosition.RandomDraw(playerNumberToDraw, random);
					action.TicksAtMoveTime = System.DateTime.Now.Ticks;
					if (action.DrawTiles.Total > 0)
					{
						actions.Add(action);
						// Only the first non-empty draw is added, and the list returns at once;
						// ExecuteNextMoves calls again for any further draw.
						return actions;
					}
				}
			}
			return actions;
		}

		public static bool LastMoveValid(GamePositionWithoutHistory gamePosition)
		{
			bool moveIsValid = true;
			// Expects ChallengedWords to be non-null, as it is when NextMoves calls this method;
			// an empty list counts as valid.
			foreach (string word in gamePosition.ChallengedWords)
			{
				if (!gamePosition.RuleSettings.Dictionary.Exists(word))
				{
					moveIsValid = false;
					break;
				}
			}

			return moveIsValid;
		}
		public new object Clone()
		{
			TwoPlayerGame cloneGameSession = (TwoPlayerGame)base.MemberwiseClone();
			CloneElements(cloneGameSession);
			return cloneGameSession;
		}

		protected void CloneElements(TwoPlayerGame copy)
		{
			base.CloneElements(copy);
		}

		public override string Summary()
		{
			if (CurrentGamePosition.GameOver)
			{
				// Any winner value other than 0 or 1 is reported as a draw.
				if (CurrentGamePosition.GetWinner() == 0)
				{
					return PlayerNameAndScore(0) + " defeats " + PlayerNameAndScore(1);
				}
				else if (CurrentGamePosition.GetWinner() == 1)
				{
					return PlayerNameAndScore(1) + " defeats " + PlayerNameAndScore(0);
				}
				else
				{
					return PlayerNameAndScore(0) + " draws again " + PlayerNameAndScore(1);
				}
			}
			else
			{
				return PlayerNameAndScore(0) + " " + PlayerNameAndScore(1);
			}
		}

		public override int CurrentVersion()
		{
			return 102;
		}

		public static void ExecuteNextMoves(System.Random random, GamePositionWithoutHistory gamePosition)
		{
			while (true)
			{
				// The loop ends only when NextMoves returns nothing, so it relies on each executed
				// batch moving the game toward a state that needs no automatic action.
				List<Action> list = TwoPlayerGame.NextMoves(random, gamePosition);
				if (list.Count == 0)
					break;
				gamePosition.ExecuteAction(list);
			}
		}
	}
}
