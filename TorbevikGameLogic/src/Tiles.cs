/*
 * Converts between characters and tile codes. Uppercase letters are codes 0 to 25, and space or
 * '?' is the blank. Lowercase letters, meaning letters played with a blank, are 27 plus their
 * letter offset, so 'c' becomes 29.
 */
namespace Torbevik.GameLogic
{
    public class Tiles
    {
		public static Tile AsciiToTile(char chr)
		{
			if (chr == ' ' || chr == '?')
			{
				return Tile.Blank;
			}

			if (chr >= 'a' && chr <= 'z')
			{
				return (Tile)(27 + (chr - 'a'));
			}

			if (chr >= 'A' && chr <= 'Z')
			{
				return (Tile)(chr - 'A');
			}

			return Tile.InvalidTile;
		}

		public static char TileToAscii(Tile code)
		{
			if (code == Tile.UnknownTile)
			{
				return '?';
			}

			if (code == Tile.Blank)
			{
				return ' ';
			}

			if ((int)code < 26)
			{
				return (char)('A' + (int)code);
			}

			return (char)('a' + ((int)code - 27));
		}

        /// <summary>
        /// Accepts 0 to 52, which spans the uppercase codes, the slot between them and the
        /// lowercase codes.
        /// </summary>
        public static bool RealTile(Tile tileCode)
        {
            return (int)tileCode >= 0 && (int)tileCode < 53;
        }

        /// <summary>
        /// Turns a letter code into its blank-played form by adding 27, so A (0) becomes 27, which
        /// is 'a'.
        /// </summary>
        public static Tile BlankVersion(Tile tile)
        {
            return (Tile)((int)tile + 27);
        }

        public static Tile GeneralBlankVersion(Tile tile)
        {
            return (int)tile >= 26 ? Tile.Blank : tile;
        }

        public static Tile GeneralLetterVersion(Tile tile)
        {
            return (int)tile >= 26 ? (Tile)((int)tile - 27 ) : tile;
        }
    }
}
