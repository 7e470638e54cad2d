/*
 * Base for each recorded game event, from board plays to spectators joining, carrying the acting
 * player, a score and the time of the move. The static NewAction factory rebuilds an event from a
 * stored type name, the text that the subclass's ToMinimalString writes, a separate score and a
 * tick count. Each subclass's minimal string and its NewAction must therefore agree on one format.
 */
namespace Torbevik.GameLogic
{
	[System.Serializable]
	public abstract class Action : System.ICloneable, System.IComparable
	{
		/// <summary>
		/// Stays -1 for events built without a player, such as comments and spectator events.
		/// </summary>
		int playerNumber = -1;
		public int PlayerNumber
		{
			get { return playerNumber; }
			set { playerNumber = value; }
		}

		public abstract int Score { get; set; }

		public virtual object Clone()
		{
			return this.MemberwiseClone();
		}

		public virtual string ToStringAndLeave()
		{
			return this.ToString();
		}

		public virtual string ToStringOpponentView()
		{
			return this.ToString();
		}

		public abstract string ToMinimalString(); 

		long ticksAtMoveTime;
		public long TicksAtMoveTime
		{
			get { return ticksAtMoveTime; }
			set { ticksAtMoveTime = value; }
		}

		/// <summary>
		/// An unknown type name throws, so each new subclass needs a case here; the score argument
		/// is used only by board-play, rack-score, penalty and challenge-result events.
		/// </summary>
		public static Action NewAction(int playerNumber, string eventType, string eventString, int score, long ticksAtMoveTime)
		{
			Action action;
			switch (eventType)
			{
				case "Draw":
					action = Draw.NewAction(playerNumber, eventString);
					break;
				case "BoardMove":
					action = BoardMove.NewAction(playerNumber, eventString, score);
					break;
				case "Exchange":
					action = Exchange.NewAction(playerNumber, eventString);
					break;
				case "Pass":
					action = Pass.NewAction(playerNumber, eventString);
					break;
				case "ScoreFromRack":
					action = ScoreFromRack.NewAction(playerNumber, eventString, score);
					break;
				case "TimePenalty":
					action = TimePenalty.NewAction(playerNumber, score);
					break;
				case "Forfeit":
					action = Forfeit.NewAction(playerNumber, eventString);
					break;
				case "Challenge":
					action = Challenge.NewAction(playerNumber);
					break;
				case "ChallengeResult":
					action = ChallengeResult.NewAction(playerNumber, eventString, score);
					break;
				case "Comment":
					action = Comment.NewAction(eventString);
					break;
				case "SpectatorJoined":
					action = SpectatorJoined.NewAction(eventString);
					break;
				case "SpectatorLeft":
					action = SpectatorLeft.NewAction(eventString);
					break;
				default:
					throw new System.Exception("Tried to make unknown move");
			}
			action.TicksAtMoveTime = ticksAtMoveTime;
			return action;
		}

		int System.IComparable.CompareTo(object obj)
		{
			Action compareAction = (Action)obj;
			// Compares the other action's score to this one, which reverses the order so that
			// sorting puts higher scores first: with scores 10 and 30, the 30 sorts ahead.
			return compareAction.Score.CompareTo(Score);
		}
	}
}
