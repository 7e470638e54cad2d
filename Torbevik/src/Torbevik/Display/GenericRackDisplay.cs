/*
 * Shows a one-row rack of tiles as a grid and lets tiles be dragged out of it and dropped back
 * into it. GetSquare turns each rack slot into a drawable square, using one shared blank square
 * for empty slots. The drag hooks empty a slot when a drag starts, place a dropped tile in the
 * free slot nearest the drop point, and put back whatever the target returns. Every rack change
 * goes through SetTile, which repaints and raises TilesChanged.
 */
using System;
using Torbevik.GameLogic;

namespace Torbevik.Display
{
    public class GenericRackDisplay : GridDisplay
    {
        /// <summary>
        /// Hidden from designer serialization. The base getter yields null, which GetSquare draws
        /// as all-blank slots and which stops GridDragStarted from dragging. Subclasses override it
        /// to supply a real rack.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(
            System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual Rack Rack
        {
            get
            {
                return null;
            }
            set
            {
                throw new Exception("Not implemented");
            }
        }

        /// <summary>
        /// A single instance is returned for every empty slot. Its greyed flag is fixed when the
        /// constructor runs.
        /// </summary>
        GridDisplaySquare blankSquare;

        public GenericRackDisplay()
        {
            blankSquare = new GridDisplaySquare();
            blankSquare.label = "";
            blankSquare.tileInGrid.tileCode = Tile.None;
            blankSquare.tileInGrid.playedTileCode = PlayedTileCode.None;
            blankSquare.rule = GridSquareRule.None;
            blankSquare.greyed = !this.Enabled || ReadOnly;
        }

        /// <summary>
        /// Returns false when FindTile reports -1 (no match). Otherwise it swaps the tile through
        /// SetTile, so listeners are notified.
        /// </summary>
        public bool ReplaceTile(Tile findTileCode,
            Tile replaceTileCode)
        {
            int i = Rack.FindTile(findTileCode);
            if (i == -1)
            {
                return false;
            }
            else
            {
                SetTile(replaceTileCode, i);
                return true;
            }
        }

        /// <summary>
        /// Repaints, writes the slot, then raises TilesChanged if anyone is subscribed.
        /// </summary>
        public virtual void SetTile(Tile tile, int x)
        {
            Invalidate();
            Rack.SetTile(tile, x);
            if (tilesChanged != null)
            {
                tilesChanged(this, EventArgs.Empty);
            }
        }

        public override int NumX
        {
            get { return Rules.RackSize; }
        }

        public override int NumY
        {
            get { return 1; }
        }

        /// <summary>
        /// Only x is used, since the grid has a single row.
        /// </summary>
        public override GridDisplaySquare GetSquare(int x, int y)
        {
            Tile tile;
            Rack rack = Rack;
            if (rack == null)
            {
                tile = Tile.NotUsed;
            }
            else
            {
                tile = rack.GetTile(x);
            }
            if (tile == Tile.NotUsed)
            {
                return blankSquare;
            }
            else
            {
                return TileDisplaySquare(tile, !this.Enabled || ReadOnly);
            }
        }

        protected override bool GridDragStarted(int x, int y)
        {
            if (Rack != null)
            {
                Tile tile = Rack.GetTile(x);
                // Only tiles, the letters and the blank, can be dragged; the slot is emptied at once
                // and restored by GridDropCancel if the drag is abandoned.
                if (tile <= Tile.Blank)
                {
                    SetTile(Tile.NotUsed, x);
                    return true;
                }
            }
            return false;
        }

        protected override bool MouseButtonClicked(int x, int y)
        {
            return false;
        }

        protected override Tile TileDroppedOntoGrid(int x, int y, float proportionX, float proportionY, GridDisplay original, GridDisplaySquare originalSquare)
        {
            // Picks the empty slot nearest the drop column. With ties, the strict < keeps the
            // lower index. Example with seven slots, a drop at x=4 and free slots 1 and 6: the
            // distances are 3 and 2, so slot 6 wins.
            int closest = Int32.MaxValue, closestIndex = -1;
            for (int i = 0; i != NumX; i++)
            {
                Tile tile = Rack.GetTile(i);
                if (tile == Tile.NotUsed)
                {
                    int difference = Math.Abs(x - i);
                    if (difference < closest)
                    {
                        closest = difference;
                        closestIndex = i;
                    }
                }
            }
            // A full rack has no free slot, so NotRackTile is returned.
            if (closestIndex == -1)
            {
                return Tile.NotRackTile;
            }
            Tile droppedTileGeneric = Tiles.GeneralBlankVersion(originalSquare.tileInGrid.tileCode);
            // The free slot's NotUsed is returned, so the source's slot stays empty in GridDropFinal.
            Tile toReturn = Rack.GetTile(closestIndex);
            SetTile(droppedTileGeneric, closestIndex);
            return toReturn;
        }

        /// <summary>
        /// NotRackTile and NotUsed leave the source slot untouched. Any other returned tile fills
        /// the slot the drag came from.
        /// </summary>
        protected override void GridDropFinal(int originalX, int originalY, GridDisplay other, GridDisplaySquare originalSquare, Tile replacementTile)
        {
            if (replacementTile != Tile.NotRackTile && replacementTile != Tile.NotUsed)
            {
                SetTile(replacementTile, originalX);
            }
        }

        protected override void GridDropCancel(int originalX, int originalY, GridDisplaySquare original)
        {
            SetTile(originalSquare.tileInGrid.tileCode, originalX);
        }

        /// <summary>
        /// The add and remove accessors forward to the private delegate that SetTile invokes.
        /// </summary>
        public event EventHandler TilesChanged
        {
            add
            {
                tilesChanged += value;
            }
            remove
            {
                tilesChanged -= value;
            }
        }
        EventHandler tilesChanged;

        public virtual string ToString()
        {
            return Rack.ToString();
        }
    }
}
