/*
 * Supplies the CSW word tree, which the static constructor loads from the word file named CSW once
 * per process.
 */
using System;

namespace Torbevik.GameLogic.DictServices
{
    public class CSW : Dictionary
    {
        internal static uint[] _array = null;

        static CSW()
        {
            _array = WordTree.FromWordFile("CSW");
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
