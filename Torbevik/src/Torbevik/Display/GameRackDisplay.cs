/*
 * Gives game racks a way to send their tiles back to the bag. Each slot not already notATile is
 * set to notATile and its tile is added to the bag display, then the current move is recalculated
 * once.
 */
using Torbevik.GameLogic;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Torbevik.Display
{
    public class GameRackDisplay : GenericRackDisplay
    {
        public void ReturnAllToBag()
        {
            for (int i = 0; i < Rules.RackSize; i++)
            {
                Tile t = Rack.GetTile(i);
                if (t != Tile.notATile)
                {
                    SetTile(Tile.notATile, i);
                    Program.MainDisplay.BagDisplay.Add(t);
                }
            }
            Program.MainDisplay.CurrentMoveDisplay.CalculatePlay();
        }
    }
}
