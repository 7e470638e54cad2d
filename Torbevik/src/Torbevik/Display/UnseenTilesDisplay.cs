using Torbevik.GameLogic;

namespace Torbevik.Display
{
    /// <summary>
    /// The tiles the user has not seen in the shown position: the bag and the computer player's rack.
    /// Only shows them; nothing is dragged from or onto it.
    /// </summary>
    public class UnseenTilesDisplay : TileSetDisplay
    {
        protected override TileSet TileSetOf(GamePositionWithoutHistory position)
        {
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

        protected override string HeadingName
        {
            get { return "Unseen tiles"; }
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
