using Torbevik.GameLogic;

namespace Torbevik.Display
{
    /// <summary>
    /// The bag of the shown position; in recreate mode tiles are dragged from it.
    /// </summary>
    public class BagDisplay : TileSetDisplay
    {
        protected override TileSet TileSetOf(GamePositionWithoutHistory position)
        {
            return position.Bag;
        }

        protected override string HeadingName
        {
            get { return "Tile bag"; }
        }
    }
}
