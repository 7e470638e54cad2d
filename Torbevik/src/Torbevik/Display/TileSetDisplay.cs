using System.Windows.Forms;
using Torbevik.GameLogic;

namespace Torbevik.Display
{
    /// <summary>
    /// Grid showing each tile of a tile set in its own square, in tile order with blanks last;
    /// ten by ten holds a full bag. Tiles taken out of it count as drawn by the user, and tiles
    /// put back leave the draw.
    /// </summary>
    public abstract class TileSetDisplay : GridDisplay
    {
        public TileSetDisplay()
        {
            // The grid fills its page whatever size the designer gave it.
            Dock = DockStyle.Fill;
        }

        /// <summary>
        /// The tiles shown, taken from the shown position; null while there is no position.
        /// </summary>
        protected TileSet TileSet
        {
            get
            {
                if (Program.MainDisplay == null || Program.MainDisplay.DisplayGamePosition == null)
                {
                    return null;
                }
                return TileSetOf(Program.MainDisplay.DisplayGamePosition);
            }
        }

        protected abstract TileSet TileSetOf(GamePositionWithoutHistory position);

        /// <summary>
        /// The heading, before the number of tiles shown.
        /// </summary>
        protected abstract string HeadingName { get; }

        protected override void GridDisplay_Paint(object sender, PaintEventArgs e)
        {
            TileSet tileSet = TileSet;
            Heading = HeadingName + " (" + (tileSet == null ? 0 : tileSet.Total) + ")";
            base.GridDisplay_Paint(sender, e);
        }

        /// <summary>
        /// Square 0 is the first A; squares past the last tile give Tile.None.
        /// </summary>
        private Tile TileAt(int x, int y)
        {
            TileSet tileSet = TileSet;
            if (tileSet != null)
            {
                int index = y * NumX + x;
                for (int n = 0; n != tileSet.NumberCodes; n++)
                {
                    index -= tileSet.Frequency(n);
                    if (index < 0)
                    {
                        return (Tile)n;
                    }
                }
            }
            return Tile.None;
        }

        public override GridDisplaySquare GetSquare(int x, int y)
        {
            Tile tile = TileAt(x, y);
            if (tile == Tile.None)
            {
                return null;
            }
            return TileDisplaySquare(tile, !this.Enabled || ReadOnly);
        }

        public void Add(Tile tile)
        {
            TileSet.Add((int)tile);
            if (Program.MainDisplay.CurrentMoveDisplay.InDraw(tile))
            {
                Program.MainDisplay.CurrentMoveDisplay.RemoveFromDraw(tile);
            }
            Invalidate();
            Program.MainDisplay.bagSummary.Invalidate();
        }

        /// <summary>
        /// Returns false, changing nothing, when the set holds no such tile.
        /// </summary>
        public bool Remove(Tile tile)
        {
            if (TileSet.Frequency((int)tile) == 0)
            {
                return false;
            }
            TileSet.Remove(tile);
            Program.MainDisplay.CurrentMoveDisplay.AddToDraw(tile);
            Invalidate();
            Program.MainDisplay.bagSummary.Invalidate();
            return true;
        }

        /// <summary>
        /// Fills each draw placeholder on the player's rack with a random tile from the set, while
        /// the set has tiles.
        /// </summary>
        public void RandomDraw(int playerNumber)
        {
            RackDisplay rackDisplay = Program.MainDisplay.RackDisplay(playerNumber);
            while (TileSet.Total > 0 && rackDisplay.Rack.FindTile(Tile.DRAW) != -1)
            {
                Tile tile = TileSet.RandomTile(Program.MainDisplay.Random);
                Remove(tile);
                rackDisplay.ReplaceTile(Tile.DRAW, tile);
            }
        }

        /// <summary>
        /// The dragged tile leaves the set at once; GridDropCancel puts it back.
        /// </summary>
        protected override bool GridDragStarted(int x, int y)
        {
            Tile tile = TileAt(x, y);
            return tile != Tile.None && Remove(tile);
        }

        /// <summary>
        /// A tile from another display goes back into the set in its general blank form, and the
        /// square it came from is left empty.
        /// </summary>
        protected override Tile TileDroppedOntoGrid(int x, int y, float proportionX, float proportionY, GridDisplay original, GridDisplaySquare originalSquare)
        {
            if (original == this || TileSet == null)
            {
                return Tile.None;
            }
            Add(Tiles.GeneralBlankVersion(originalSquare.tileInGrid.tileCode));
            return Tile.Empty;
        }

        /// <summary>
        /// A real tile handed back by the target, the one the dropped tile displaced, joins the set.
        /// </summary>
        protected override void GridDropFinal(int originalX, int originalY, GridDisplay other, GridDisplaySquare originalSquare, Tile replacementTile)
        {
            if (Tiles.RealTile(replacementTile))
            {
                Add(Tiles.GeneralBlankVersion(replacementTile));
            }
        }

        protected override void GridDropCancel(int originalX, int originalY, GridDisplaySquare original)
        {
            Add(originalSquare.tileInGrid.tileCode);
        }
    }
}
