/*
 * A fixed-length row of tile slots, where NoTile marks an empty slot. Add puts a tile into the
 * first empty slot. The TileSet and string views read the slots in order and skip the empty ones.
 */
using System;
using System.Text;

namespace Torbevik.GameLogic
{
	[System.Serializable]
	public class Rack : ICloneable
	{
		/// <summary>
		/// The slot count is fixed at construction, and nothing here resizes it.
		/// </summary>
		Tile[] currentPosition;

		public TileSet TileSet
		{
			get {
				TileSet t = new TileSet();
				for (int position = 0; position < currentPosition.Length; ++position)
				{
					Tile tile = currentPosition[position];
					// Unknown tiles stay out of the set, though ToString still prints them.
					if (tile != Tile.NoTile && tile != Tile.UnknownTile)
					{
						t.Add((int)currentPosition[position]);
					}
				}
				return t;
			}
		}

		public void SetTile(Tile tile, int x)
		{
			currentPosition[x] = tile;
		}

		public Tile GetTile(int x)
		{
			return currentPosition[x];
		}

		/// <summary>
		/// Returns the first matching slot, or -1 when no slot matches.
		/// </summary>
		public int FindTile(Tile tileCode)
		{
			for (int x = 0; x != currentPosition.Length; ++x)
			{
				Tile currentTile = GetTile(x);
				if (currentTile == tileCode)
				{
					return x;
				}
			}
			return -1;
		}

		public bool ReplaceTile(Tile findTileCode, Tile replaceTileCode)
		{
			int x = FindTile(findTileCode);
			if (x == -1)
			{
				return false;
			}
			else
			{
				SetTile(replaceTileCode, x);
				return true;
			}
		}

		public Rack(Tile tile, int rackSize)
		{
			currentPosition = new Tile[rackSize];
			for (int x = 0; x < rackSize; ++x)
			{
				currentPosition[x] = tile;
			}
		}

		/// <summary>
		/// The default rack fills each slot with UnknownTile, so it has no empty slot for Add to
		/// fill.
		/// </summary>
		public Rack() : this(Tile.UnknownTile, Rules.RackSize)
		{
		}

		public Rack(string word, int length)
		{
			currentPosition = new Tile[length];
			for (int x = 0; x < length; ++x)
			{
				// A shorter word is padded with empty slots and a longer one is cut: Rack("AB", 4)
				// yields A, B and two NoTile slots.
				if (x < word.Length)
				{
					currentPosition[x] = Tiles.AsciiToTile(word[x]);
				}
				else
				{
					currentPosition[x] = Tile.NoTile;
				}
			}
		}

		public Rack(string word)
			: this(word, word.Length)
		{
		}

		public object Clone()
		{
			Rack returnRack = (Rack)this.MemberwiseClone();
			returnRack.currentPosition = (Tile[])currentPosition.Clone();
			return returnRack;
		}

		public void Shuffle()
		{
			Random rand = new Random();
			for (int x = 0; x < currentPosition.Length; ++x)
			{
				// Swaps each slot with a random slot at or after it, which gives each order the
				// same chance.
				int index = rand.Next(x, currentPosition.Length);
				Tile t = currentPosition[index];
				currentPosition[index] = currentPosition[x];
				currentPosition[x] = t;
			}
		}

		public void Sort()
		{
			// Sorts the live array in place.
			Array.Sort(currentPosition);
		}

		public void Add(Tile tile)
		{
			if (!ReplaceTile(Tile.NoTile, tile))
			{
				throw new Exception("Adding tile to full rack");
			}
		}

		public override string ToString()
		{
			StringBuilder buildWord = new StringBuilder();
			for (int x = 0; x < currentPosition.Length; ++x)
			{
				if (currentPosition[x] != Tile.NoTile)
				{
					buildWord.Append(Tiles.TileToAscii(currentPosition[x]));
				}
			}

			return buildWord.ToString();
		}

		/// <summary>
		/// Counts slots, empty ones included, not the tiles held.
		/// </summary>
		public int TilesInRack
		{
			get { return currentPosition.Length; }
		}
	}
}
