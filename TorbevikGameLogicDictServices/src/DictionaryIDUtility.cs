/*
 * Maps a DictionaryID to a new instance of the matching Dictionary subclass. A new object is built
 * on every call, but each subclass keeps its word tree in a static field.
 */
using System;

namespace Torbevik.GameLogic.DictServices
{
    public enum DictionaryID { OWL2, Sowpods, CSW };

    public class DictionaryIDUtility
    {
        public static Dictionary Dictionary(DictionaryID code)
        {
            switch (code)
            {
                case DictionaryID.OWL2:
                    return (new OWL2());
                case DictionaryID.Sowpods:
                    return (new Sowpods());
                case DictionaryID.CSW:
                    return (new CSW());
                // Reached only for values outside the three named members, such as an integer cast
                // to DictionaryID.
                default:
                    throw (new Exception("Unknown dictionary found"));
            }
        }
    }
}
