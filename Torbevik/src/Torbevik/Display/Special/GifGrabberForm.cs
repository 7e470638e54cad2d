using System;
using System.Windows.Forms;
using Torbevik.GameLogic;

namespace Torbevik.Display.Special
{
    /// <summary>
    /// Development > Gif Grabber: draws every tile and every kind of board square in a
    /// GifGrabberControl and writes each picture to the working directory, listing the files.
    /// </summary>
    public class GifGrabberForm : Form
    {
        private GifGrabberControl grabber = new GifGrabberControl();
        private ListBox written = new ListBox();

        public GifGrabberForm()
        {
            Text = "Gif Grabber";
            ClientSize = new System.Drawing.Size(360, 320);
            StartPosition = FormStartPosition.CenterScreen;

            // The pictures are exactly the control's size.
            grabber.SetBounds(10, 10, 40, 40);
            grabber.VisualSettings = Program.Settings.GridVisualSettings;
            Controls.Add(grabber);

            Button write = new Button();
            write.Text = "&Write GIFs";
            write.SetBounds(60, 10, 100, 25);
            write.Click += new EventHandler(write_Click);
            Controls.Add(write);

            Button close = new Button();
            close.Text = "Close";
            close.DialogResult = DialogResult.Cancel;
            close.SetBounds(170, 10, 100, 25);
            Controls.Add(close);
            CancelButton = close;

            written.SetBounds(10, 60, 340, 250);
            written.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            Controls.Add(written);
        }

        private void write_Click(object sender, EventArgs e)
        {
            written.Items.Clear();
            written.Items.Add("Written to " + Environment.CurrentDirectory + ":");
            GridDisplaySquare square = grabber.square;
            square.label = "";
            // Tiles: the letters, the blank, and the blank played as each letter.
            square.rule = GridSquareRule.None;
            square.indicatorMode = IndicatorMode.None;
            square.tileInGrid.playedTileCode = PlayedTileCode.NotPlayed;
            for (Tile tile = 0; Tiles.RealTile(tile); tile++)
            {
                square.tileInGrid.tileCode = tile;
                Grab();
            }
            // Empty board squares, each without and with the typing indicator.
            square.tileInGrid.tileCode = Tile.None;
            GridSquareRule[] rules = { GridSquareRule.ThreeTimesWord, GridSquareRule.TwoTimesWord,
                GridSquareRule.ThreeTimesLetter, GridSquareRule.TwoTimesLetter, GridSquareRule.Reg };
            foreach (GridSquareRule rule in rules)
            {
                square.rule = rule;
                foreach (IndicatorMode mode in Enum.GetValues(typeof(IndicatorMode)))
                {
                    square.indicatorMode = mode;
                    Grab();
                }
            }
        }

        private void Grab()
        {
            grabber.Refresh();
            written.Items.Add(grabber.WriteGif() + ".gif");
        }
    }
}
