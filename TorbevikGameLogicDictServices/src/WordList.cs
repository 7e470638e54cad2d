/*
 * Declares read access to a word tree stored as an array of unsigned integers.
 */
namespace Torbevik.GameLogic.DictServices
{
    public interface WordList
    {
        uint[] Array { get; }
    }
}
