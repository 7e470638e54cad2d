using System;
using System.Windows.Forms;

namespace Torbevik.Display
{
    /// <summary>
    /// Development > Board Script: shows the board's script as read-only text that can be copied.
    /// </summary>
    public class BoardScriptDisplay : Form
    {
        public BoardScriptDisplay(string script)
        {
            Text = "Board script";
            ClientSize = new System.Drawing.Size(420, 420);
            StartPosition = FormStartPosition.CenterScreen;

            TextBox textBox = new TextBox();
            textBox.Multiline = true;
            textBox.ReadOnly = true;
            textBox.ScrollBars = ScrollBars.Both;
            textBox.WordWrap = false;
            textBox.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 12);
            textBox.Dock = DockStyle.Fill;
            textBox.Text = script;
            Controls.Add(textBox);

            Button close = new Button();
            close.Text = "Close";
            close.DialogResult = DialogResult.Cancel;
            close.Dock = DockStyle.Bottom;
            Controls.Add(close);
            CancelButton = close;
            // Focus on the text would select it all.
            ActiveControl = close;
        }
    }
}
