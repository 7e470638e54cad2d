namespace Torbevik.GameLogic
{
    /// <summary>
    /// Letters A to Z are 0 to 25, the blank is 26 and a blank played as a letter is 27 plus the
    /// letter (27 to 52). The codes above 52 mark slots and squares without a tile; the logic and
    /// the displays each have their own names for them. ToString of a value with several names
    /// may give any of them.
    /// </summary>
    public enum Tile
    {
        A = 0, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Blank,
        BlankTile = Blank,
        LAST_LETTER = Z,
        LAST_BLANK = 52,

        // A character that stands for no tile.
        InvalidTile = 53,

        // A rack slot whose tile is unseen or still to be drawn from the bag.
        UnknownTile = 54,
        DRAW = UnknownTile,
        AnyTile = UnknownTile,
        Blank2 = UnknownTile,

        // An empty board square or rack slot.
        NoTile = 55,
        Empty = NoTile,
        NotUsed = NoTile,
        notATile = NoTile,
        notAnEmptySquare = NoTile,
        PASS = NoTile,
        Blank1 = NoTile,

        // No tile to paint, and the answer of a grid that refuses a dropped tile.
        None = 56,
        Nothing = None,
        ERROR = None,
        notATileOrEmptySquare = None,
        NotRackTile = None
    }
}
