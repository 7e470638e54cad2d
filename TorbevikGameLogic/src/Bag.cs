using System;

namespace Torbevik.GameLogic
{
    /// <summary>
    /// The tiles not yet drawn; a new bag holds every tile of the game.
    /// </summary>
    [Serializable]
    public class Bag : TileSet
    {
        public Bag()
        {
            Add(Rules.Frequencies());
        }
    }
}
