/*
 * Fixed game constants and lookups: board and rack sizes, the bonus, per-tile values, starting
 * tile counts and the bonus rule of each square. All members are static.
 */
namespace Torbevik.GameLogic
{
    public class Rules
    {
        public static int BoardSize
        {
            get
            {
                return 15;
            }
        }

        public static int CentreSquare
        {
            get
            {
                return 7;
            }
        }

        public static int RackSize
        {
            get
            {
                return 7;
            }
        }

        public static int Bonus
        {
            get
            {
                return 50;
            }
        }

        /// <summary>
        /// Any code of 26 or more is mapped to Tile.Blank by GeneralBlankVersion before indexing.
        /// Letters played with a blank therefore take the blank's entry, and codes 0 to 25 take
        /// their own entry.
        /// </summary>
        public static int Value(Tile tileCode)
        {
            int[] tileValues = { 1, 3, 3, 2, 1, 4, 2, 4,
								 1, 8, 5, 1, 3, 1, 1, 3,
								 10, 1, 1, 1, 1, 4, 4, 8,
								 4, 10, 0, 0};
			return tileValues[(int)Tiles.GeneralBlankVersion(tileCode)];
        }

        /// <summary>
        /// Builds a fresh 27-slot TileSet from the count table on each call, so callers can draw
        /// from it freely.
        /// </summary>
        public static TileSet Frequencies()
        {
            byte[] startingRack = { 9, 2, 2, 4, 12, 2, 3, 2, 9, 1, 1, 4, 2, 6, 8, 2, 1, 6, 4, 6, 4, 2, 2, 1, 2, 1, 2 };
            TileSet allTiles = new TileSet();
            allTiles.Add(startingRack);
            return allTiles;
        }

		public static GridSquareRule GetGridSquareRule(int x, int y)
		{
			// The board is symmetric, so coordinates are folded into the eighth where 0 ≤ y ≤ x ≤
			// 7 by swapping and mirroring. For example, (10, 6) is mirrored to (4, 6), then
			// swapped to (6, 4), which gives Reg.
			if (y > x)
			{
				return GetGridSquareRule(y, x);
			}
			if (x > CentreSquare)
			{
				return GetGridSquareRule(BoardSize - 1 - x, y);
			}
			if (y > CentreSquare)
			{
				return GetGridSquareRule(x, BoardSize - y - 1);
			}
			// From here both coordinates lie in the folded eighth, so each special square needs to
			// be listed only once.
			if (x == 0 && y == 0)
			{
				return GridSquareRule.TriWd;
			}

			if (x == 7 && y == 0)
			{
				return GridSquareRule.TriWd;
			}

			if (x == 1 && y == 1)
			{
				return GridSquareRule.DbWd;
			}

			if (x == 2 && y == 2)
			{
				return GridSquareRule.DbWd;
			}

			if (x == 3 && y == 3)
			{
				return GridSquareRule.DbWd;
			}

			if (x == 4 && y == 4)
			{
				return GridSquareRule.DbWd;
			}

			if (x == 7 && y == 7)
			{
				return GridSquareRule.DbWd;
			}

			if (x == 5 && y == 1)
			{
				return GridSquareRule.TriLet;
			}

			if (x == 5 && y == 5)
			{
				return GridSquareRule.TriLet;
			}

			if (x == 3 && y == 0)
			{
				return GridSquareRule.DbLet;
			}

			if (x == 6 && y == 2)
			{
				return GridSquareRule.DbLet;
			}

			if (x == 6 && y == 6)
			{
				return GridSquareRule.DbLet;
			}

			if (x == 7 && y == 3)
			{
				return GridSquareRule.DbLet;
			}

			return GridSquareRule.Reg;
		}
    }
}
