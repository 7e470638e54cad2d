/*
 * Groups the turns a player chooses: board plays, exchanges, passes and challenges.
 */
namespace Torbevik.GameLogic
{
	[System.Serializable]
	public abstract class GameMove : Action
	{
	}
}
