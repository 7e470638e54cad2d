/*
 * Records a spectator joining, by name only; it has no player number and no score, and the name
 * serves as both its display form and its minimal form.
 */
namespace Torbevik.GameLogic
{
	[System.Serializable]
	public class SpectatorJoined : Action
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
			SpectatorJoined action = new SpectatorJoined();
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
