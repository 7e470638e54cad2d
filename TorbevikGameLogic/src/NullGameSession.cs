/*
 * A placeholder session that never creates a game position.
 */
namespace Torbevik.GameLogic
{
	[System.Serializable]
	public class NullGameSession : GameSession
	{
		public NullGameSession()
			: base()
		{
		}

		public override int CurrentVersion()
		{
			return 100;
		}
	}
}
