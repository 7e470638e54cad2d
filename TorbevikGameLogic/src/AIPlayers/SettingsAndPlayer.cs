namespace Torbevik.GameLogic.AIPlayers
{
    /// <summary>
    /// What the "Select settings" dialog edits before a game against the computer.
    /// </summary>
    public class SettingsAndPlayer
    {
        public AIPlayerSelection aiPlayerSelection;
        public RuleSettings rules;
    }
}
