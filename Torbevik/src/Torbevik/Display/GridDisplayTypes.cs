/*
 * Small display types: the direction an indicator points and a pen paired with a strength.
 */
using System.Drawing;
using System.Windows.Forms;
using Torbevik.GameLogic;

namespace Torbevik.Display
{
    public enum IndicatorMode
    {
        None, Right, Down
    }

    public struct LineToDraw
    {
        public Pen pen;
        public int strength;
    }
}
