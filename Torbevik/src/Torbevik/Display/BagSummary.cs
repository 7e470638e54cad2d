using System.Drawing;
using System.Windows.Forms;

namespace Torbevik.Display
{
    /// <summary>
    /// How many tiles are left in the bag of the shown position, at a glance.
    /// </summary>
    public class BagSummary : GameControl
    {
        public BagSummary()
        {
            Paint += new PaintEventHandler(BagSummary_Paint);
        }

        private void BagSummary_Paint(object sender, PaintEventArgs e)
        {
            if (Program.MainDisplay == null || Program.MainDisplay.DisplayGamePosition == null)
            {
                return;
            }
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;
            e.Graphics.DrawString("Bag: " + Program.MainDisplay.DisplayGamePosition.Bag.Total, Font, Brushes.White, ClientRectangle, format);
        }
    }
}
