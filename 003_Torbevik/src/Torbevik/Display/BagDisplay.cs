using System.Windows.Forms;
using Torbevik.GameLogic;

namespace Torbevik.Display
{
    /// <summary>
    /// The bag of the shown position; in recreate mode tiles are dragged from it.
    /// </summary>
    public class BagDisplay : TileSetDisplay
    {
        protected override TileSet TileSet
        {
            get
            {
                if (Program.MainDisplay == null || Program.MainDisplay.DisplayGamePosition == null)
                {
                    return null;
                }
                return Program.MainDisplay.DisplayGamePosition.Bag;
            }
        }

        protected override void GridDisplay_Paint(object sender, PaintEventArgs e)
        {
            TileSet tileSet = TileSet;
            Heading = "Tile bag (" + (tileSet == null ? 0 : tileSet.Total) + ")";
            base.GridDisplay_Paint(sender, e);
        }
    }
}
