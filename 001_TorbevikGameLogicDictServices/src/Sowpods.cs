using System;

namespace Torbevik.GameLogic.DictServices
{
    /// <summary>
    /// The packed word tree for this list is held in a static field shared by all instances.
    /// </summary>
    public class Sowpods : Dictionary
    {
        internal new static uint[] _array = null;

        internal override uint[] Array
        {
            get
            {
                return _array;
            }
        }
    }
}
