using System;
using System.Windows.Forms;

namespace Torbevik.Display
{
    /// <summary>
    /// First, previous, next and last buttons for stepping through a game's history.
    /// </summary>
    public class GameBrowseControlSet : GameControl
    {
        public event EventHandler MoveToStartPressed;
        public event EventHandler PreviousPressed;
        public event EventHandler NextPressed;
        public event EventHandler MoveToEndPressed;

        private Button[] buttons;

        public GameBrowseControlSet()
        {
            buttons = new Button[] { new Button(), new Button(), new Button(), new Button() };
            buttons[0].Text = "|<";
            buttons[1].Text = "<";
            buttons[2].Text = ">";
            buttons[3].Text = ">|";
            buttons[0].Click += delegate { Raise(MoveToStartPressed); };
            buttons[1].Click += delegate { Raise(PreviousPressed); };
            buttons[2].Click += delegate { Raise(NextPressed); };
            buttons[3].Click += delegate { Raise(MoveToEndPressed); };
            foreach (Button button in buttons)
            {
                button.BackColor = System.Drawing.SystemColors.Control;
            }
            Controls.AddRange(buttons);
            Resize += new EventHandler(GameBrowseControlSet_Resize);
        }

        private void Raise(EventHandler handler)
        {
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void GameBrowseControlSet_Resize(object sender, EventArgs e)
        {
            // The buttons share the width equally.
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].SetBounds(Width * i / buttons.Length, 0, Width / buttons.Length, Height);
            }
        }
    }
}
