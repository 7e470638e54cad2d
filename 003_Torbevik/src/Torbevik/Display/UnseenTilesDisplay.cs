using System.Windows.Forms;
using Torbevik.GameLogic;

namespace Torbevik.Display
{
    /// <summary>
    /// The tiles the user has not seen in the shown position: the bag and the opponent's rack.
    /// Only shows them; nothing is dragged from or onto it.
    /// </summary>
    public class UnseenTilesDisplay : TileSetDisplay
    {
        protected override TileSet TileSet
        {
            get
            {
                if (Program.MainDisplay == null || Program.MainDisplay.DisplayGamePosition == null)
                {
                    return null;
                }
                GamePositionWithoutHistory position = Program.MainDisplay.DisplayGamePosition;
                TileSet unseen = (TileSet)position.Bag.Clone();
                int user = Program.MainDisplay.UserPlayer();
                if (position.NumberPlayers == 2 && user != -1)
                {
                    unseen.Add(position.Rack(1 - user).TileSet);
                }
                return unseen;
            }
        }

        protected override void GridDisplay_Paint(object sender, PaintEventArgs e)
        {
            TileSet tileSet = TileSet;
            Heading = "Unseen tiles (" + (tileSet == null ? 0 : tileSet.Total) + ")";
            base.GridDisplay_Paint(sender, e);
        }

        protected override bool GridDragStarted(int x, int y)
        {
            return false;
        }

        protected override Tile TileDroppedOntoGrid(int x, int y, float proportionX, float proportionY, GridDisplay original, GridDisplaySquare originalSquare)
        {
            return Tile.None;
        }
    }
}
