using System;
using System.Drawing;
using System.Windows.Forms;
using Torbevik.GameLogic;

namespace Torbevik.Display
{
    /// <summary>
    /// Asks which letter a dropped blank stands for. It closes only when a letter is typed, so
    /// GetCode always gives a letter.
    /// </summary>
    public class BlankAsk : Form
    {
        private Tile code;

        public BlankAsk()
        {
            Label question = new Label();
            question.Dock = DockStyle.Fill;
            question.TextAlign = ContentAlignment.MiddleCenter;
            question.Text = "Type the letter the blank stands for";
            Controls.Add(question);
            Text = "Blank tile";
            ClientSize = new Size(280, 60);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            KeyPress += new KeyPressEventHandler(BlankAsk_KeyPress);
        }

        private void BlankAsk_KeyPress(object sender, KeyPressEventArgs e)
        {
            char letter = Char.ToUpper(e.KeyChar);
            if (letter >= 'A' && letter <= 'Z')
            {
                code = Tiles.AsciiToTile(letter);
                DialogResult = DialogResult.OK;
            }
        }

        public Tile GetCode()
        {
            return code;
        }
    }
}
