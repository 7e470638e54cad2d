using System;
using System.Text;

namespace Torbevik.GameLogic
{
    /// <summary>
    /// The squares of the board, indexed [x, y] from the top left; an empty square holds NoTile.
    /// </summary>
    [Serializable]
    public class Board : ICloneable
    {
        private TileInGrid[,] squares = new TileInGrid[Rules.BoardSize, Rules.BoardSize];

        public Board()
        {
            for (int x = 0; x < Rules.BoardSize; x++)
            {
                for (int y = 0; y < Rules.BoardSize; y++)
                {
                    squares[x, y].tileCode = Tile.NoTile;
                    squares[x, y].playedTileCode = PlayedTileCode.NotApplicable;
                }
            }
        }

        public Tile GetTile(int x, int y)
        {
            return squares[x, y].tileCode;
        }

        /// <summary>
        /// Lays or lifts a tile of the move being built, so the square counts as newly played.
        /// </summary>
        public void SetTile(Tile tile, int x, int y)
        {
            squares[x, y].tileCode = tile;
            squares[x, y].playedTileCode = PlayedTileCode.NewlyPlayed;
            squares[x, y].justPlayed = false;
        }

        public TileInGrid GetTileInGrid(int x, int y)
        {
            return squares[x, y];
        }

        public void SetTileInGrid(TileInGrid tileInGrid, int x, int y)
        {
            squares[x, y] = tileInGrid;
        }

        public PlayedTileCode GetTilePlayedCode(int x, int y)
        {
            return squares[x, y].playedTileCode;
        }

        public void ResetJustPlayedCode()
        {
            for (int x = 0; x < Rules.BoardSize; x++)
            {
                for (int y = 0; y < Rules.BoardSize; y++)
                {
                    squares[x, y].justPlayed = false;
                }
            }
        }

        public object Clone()
        {
            Board copy = (Board)MemberwiseClone();
            copy.squares = (TileInGrid[,])squares.Clone();
            return copy;
        }

        /// <summary>
        /// One line for each row A to O: a letter for each tile (lower case for a blank played as
        /// that letter) and '.' for an empty square.
        /// </summary>
        public string GetBoardScript()
        {
            StringBuilder script = new StringBuilder();
            for (int y = 0; y < Rules.BoardSize; y++)
            {
                for (int x = 0; x < Rules.BoardSize; x++)
                {
                    Tile tile = GetTile(x, y);
                    script.Append(Tiles.RealTile(tile) ? Tiles.TileToAscii(tile) : '.');
                }
                script.AppendLine();
            }
            return script.ToString();
        }
    }
}
