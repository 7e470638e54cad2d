namespace Torbevik.GameLogic
{
    /// <summary>
    /// Who played a board tile: the player's index, or NewlyPlayed (by any of its names) for a
    /// tile no player owns yet, such as one of the move being laid.
    /// </summary>
    public enum PlayedTileCode
    {
        Player1 = 0,
        Player2 = 1,
        NewlyPlayed,
        NotApplicable = NewlyPlayed,
        NotPlayed = NewlyPlayed,
        None = NewlyPlayed
    }
}
