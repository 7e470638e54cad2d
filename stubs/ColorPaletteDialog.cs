// Stand-in for the outside FancyColorDialog library's palette dialog: the framework's colour
// dialog does the choosing.
using System.Windows.Forms;

namespace FancyColorDialog
{
    public class ColorPaletteDialog : ColorDialog
    {
        /// <summary>
        /// x and y are the screen point the palette was meant to open at; the framework dialog
        /// places itself.
        /// </summary>
        public ColorPaletteDialog(int x, int y)
        {
        }
    }
}
