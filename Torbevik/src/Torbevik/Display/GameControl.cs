/*
 * An empty Windows Forms user control with no members of its own beyond a constructor.
 */
using System.Windows.Forms;

namespace Torbevik.Display
{
    public class GameControl : UserControl
    {
        public GameControl()
        {
        }
    }
}
