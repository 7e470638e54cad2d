// Stand-in for the outside MiscControls library: ExpandableTextBox, the text box ObjectEditor
// uses for string members. It holds several lines and grows its height to show every line.
using System;
using System.Windows.Forms;

namespace MiscControls
{
    public class ExpandableTextBox : TextBox
    {
        public ExpandableTextBox()
        {
            Multiline = true;
            WordWrap = false;
            FitHeight();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            FitHeight();
            base.OnTextChanged(e);
        }

        /// <summary>
        /// One line of the font per line of text, at least one, plus the border.
        /// </summary>
        void FitHeight()
        {
            int lines = Math.Max(1, Text.Split('\n').Length);
            Height = lines * Font.Height + (Height - ClientSize.Height) + 4;
        }
    }
}
