namespace Torbevik.GameLogic
{
    /// <summary>
    /// One board square: its tile, who played it, and whether it came with the latest move.
    /// </summary>
    [System.Serializable]
    public struct TileInGrid
    {
        public Tile tileCode;
        public PlayedTileCode playedTileCode;
        public bool justPlayed;

        /// <summary>
        /// Names the tile for a picture file: "A" to "Z", "Blank", and "BlankA" to "BlankZ" for a
        /// blank played as a letter; a code that is no tile gives one of its names.
        /// </summary>
        public override string ToString()
        {
            if (!Tiles.RealTile(tileCode))
            {
                return tileCode.ToString();
            }
            if (tileCode == Tile.Blank)
            {
                return "Blank";
            }
            string letter = "" + Tiles.TileToAscii(Tiles.GeneralLetterVersion(tileCode));
            return tileCode > Tile.Blank ? "Blank" + letter : letter;
        }
    }
}
