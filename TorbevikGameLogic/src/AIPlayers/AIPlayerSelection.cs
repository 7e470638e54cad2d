namespace Torbevik.GameLogic.AIPlayers
{
    /// <summary>
    /// The computer players on offer; None leaves the seat to a person.
    /// </summary>
    public enum AIPlayerSelection
    {
        None,
        MaximumScore
    }
}
