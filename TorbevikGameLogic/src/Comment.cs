/*
 * A free-text note recorded among the game's events; it has no player and no score, and its only
 * content is the text that NewAction sets when it creates the note.
 */
namespace Torbevik.GameLogic
{
	[System.Serializable]
	public class Comment : Action
	{
		string text;

		public override int Score
		{
			get { return 0; }
			set { }
		}

		public string Text
		{
			get { return text; }
		}

		public override string ToMinimalString()
		{
			return text;
		}

		public override string ToString()
		{
			return text;
		}

		internal static Action NewAction(string eventString)
		{
			Comment action = new Comment();
			action.text = eventString;
			return action;
		}
	}
}
