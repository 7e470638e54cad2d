/*
 * A count of tiles per code across 27 slots. It renders counts as text, adds tiles from a string
 * and draws tiles at random, weighted by their counts.
 */
using System;
using System.Text;
using Torbevik.GameLogic.DictServices;

namespace Torbevik.GameLogic
{
    [Serializable]
    public class TileSet : FrequencySet
    {
        public TileSet() : base(27)
        {
        }

        /// <summary>
        /// Tiles are listed in code order, repeated by count. Blanks are written as '?' rather than
        /// the space that TileToAscii would return.
        /// </summary>
        public override string ToString()
        {
            StringBuilder s = new StringBuilder();
            for (int n = 0; n != 27; ++n)
            {
                for (int j = 0; j < Frequency(n); ++j)
                {
                    if (n == (int)Tile.Blank)
                    {
                        s.Append('?');
                    }
                    else
                    {
                        s.Append(Tiles.TileToAscii((Tile)n));
                    }
                }
            }
            return s.ToString();
        }

        public void AddString(string word)
        {
            foreach (char c in word)
            {
                Add((int)Tiles.AsciiToTile(c));
            }
        }

        /// <summary>
        /// Picks a tile with chance proportional to its count. A random index below Total is
        /// reduced by each code's count until it goes negative. With counts A=2 and B=1 and an
        /// index of 2, subtracting A leaves 0, then subtracting B leaves -1, so B is chosen.
        /// </summary>
        public Tile RandomTile(Random random)
        {
            if (Total == 0)
            {
                return Tile.NoTile;
            }

            int i = random.Next(0, Total);

            Tile t = (Tile)0;
            for (; ; )
            {
                i -= Frequency((int)t);
                if (i < 0)
                {
                    break;
                }
                ++t;
            }
            return t;
        }

        public Tile Draw(Random random)
        {
            Tile t = RandomTile(random);
            Remove(t);
            return t;
        }

        public void Remove(Tile tile)
        {
            base.Remove((int)tile);
        }
    }
}
