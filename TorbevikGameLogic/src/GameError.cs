/*
 * An exception type that only carries a message, passed straight to Exception.
 */
using System;

namespace Torbevik.GameLogic
{
    public class GameError : Exception
    {
        public GameError(string description)
            : base(description)
        {
        }
    }
}
