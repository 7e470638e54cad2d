namespace Torbevik.GameLogic
{
    /// <summary>
    /// Premium of a board square; None is a square that is not on the board. The logic's short
    /// names and the displays' long names stand for the same squares.
    /// </summary>
    public enum GridSquareRule
    {
        None,
        Reg,
        TwoTimesLetter,
        DbLet = TwoTimesLetter,
        ThreeTimesLetter,
        TriLet = ThreeTimesLetter,
        DbWd,
        TwoTimesWord = DbWd,
        ThreeTimesWord,
        TriWd = ThreeTimesWord
    }
}
