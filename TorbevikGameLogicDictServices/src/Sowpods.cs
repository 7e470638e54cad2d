/*
 * Supplies the Sowpods word tree, which the static constructor loads from the word file named
 * Sowpods once per process.
 */
using System;

namespace Torbevik.GameLogic.DictServices
{
    public class Sowpods : Dictionary
    {
        internal static uint[] _array = null;

        static Sowpods()
        {
            _array = WordTree.FromWordFile("Sowpods");
        }

        internal override uint[] Array
        {
            get
            {
                return _array;
            }
        }
    }
}
