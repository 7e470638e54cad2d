/*
 * Records a spectator leaving; like the join event, it holds only the name, which serves as both
 * display form and minimal form.
 */
namespace Torbevik.GameLogic
{
	[System.Serializable]
	public class SpectatorLeft : Action
	{
		string player;

		public override int Score
		{
			get { return 0; }
			set { }
		}

		public string Player
		{
			get { return player; }
			set { player = value; }
		}

		internal static Action NewAction(string eventString)
		{
			SpectatorLeft action = new SpectatorLeft();
			action.player = eventString;
			return action;
		}

		public override string ToMinimalString()
		{
			return player;
		}

		public override string ToString()
		{
			return player;
		}
	}
}
