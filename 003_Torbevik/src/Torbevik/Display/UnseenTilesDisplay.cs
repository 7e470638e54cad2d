using System.Windows.Forms;
using Torbevik.GameLogic;

namespace Torbevik.Display
{
    /// <summary>
    /// The tiles the user has not seen in the shown position: the bag and the computer player's rack.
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
                TwoPlayerGame game = Program.MainDisplay.GameSession as TwoPlayerGame;
                for (int i = 0; game != null && i < position.NumberPlayers; i++)
                {
                    if (game.GetAIPlayer(i) != null)
                    {
                        unseen.Add(position.Rack(i).TileSet);
                    }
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
