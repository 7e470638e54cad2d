/*
 * An abstract computer player turns a game position into one action. GetAction first checks each
 * word of the previous play against the rule set's dictionary and answers with a challenge at the
 * first unknown word. Otherwise it copies the legal moves into a list, hands them to the
 * subclass's SelectMove, and stamps the result with the player on turn.
 */
namespace Torbevik.GameLogic
{
	[System.Serializable]
	public abstract class AIPlayer
	{
		string name;
		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public Action GetAction(GamePositionWithoutHistory gamePosition)
		{
			Action action;
			bool allWordsValid = true;
			if (gamePosition.LastPlayedWords != null)
			{
				foreach (WordAndScore wordAndScore in gamePosition.LastPlayedWords)
				{
					if (!gamePosition.RuleSettings.Dictionary.Exists(wordAndScore.word))
					{
						allWordsValid = false;
						break;
					}
				}
			}

			if (allWordsValid)
			{
				System.Collections.Generic.List<GameMove> list = new System.Collections.Generic.List<GameMove>();
				foreach (GameMove gameMove in gamePosition.GetValidMoves())
				{
					list.Add(gameMove);
				}
				action = SelectMove(gamePosition, list);
			}
			else
			{
				action = new Challenge();
			}

			action.PlayerNumber = gamePosition.PlayerTurn;
			return action;
		}

		public abstract Action SelectMove(GamePositionWithoutHistory gamePosition, System.Collections.Generic.IEnumerable<GameMove> moveList);

		public override string ToString()
		{
			return Name;
		}
	}
}
