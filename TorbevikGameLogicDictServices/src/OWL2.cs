/*
 * Supplies the OWL2 word tree, which the static constructor loads from the word file named OWL2
 * once per process.
 */
using System;

namespace Torbevik.GameLogic.DictServices
{
    public class OWL2 : Dictionary
    {
        internal static uint[] _array = null;

        static OWL2()
        {
            _array = WordTree.FromWordFile("OWL2");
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
