/*
 * Shows the tiles the user has set aside to exchange and turns them into an Exchange action. Tiles
 * arrive by dragging from the bag or another grid, or by typing a letter, and go back to the user
 * rack on a right-click. Most edits ask the current-move display to recalculate. The paint step
 * shows a drag hint only while exchanging is allowed and every slot is empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Torbevik.GameLogic;

namespace Torbevik.Display
{
    public class ExchangeDisplay : GameRackDisplay
    {
        private Label dragMessage;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Rack Rack { get { return rack; } set { rack = value; } }
        protected Rack rack;

        /// <summary>
        /// Returns null when the actual position forbids exchanging or the rack string is empty.
        /// Otherwise it builds an Exchange for the user player from that string.
        /// </summary>
        public Torbevik.GameLogic.Action CalculatePlay()
        {
            if (Program.MainDisplay.ActualGamePosition.CanExchange == false)
                return null;     // Can't exchange               

            string exchangeString = this.Rack.ToString();

            if (exchangeString.Length == 0) 
                return null;                  // Nothing to exchange

            Exchange result = new Exchange();
            result.PlayerNumber = Program.MainDisplay.UserPlayer();
            result.ExchangeString = exchangeString;
            return result;
        }

        public ExchangeDisplay()
        {
            InitializeComponent();
            Reset();
            this.Heading = "Tiles to exchange";
        }

        public void Reset()
        {
            rack = new Rack();
            // Every slot starts as notAnEmptySquare, which Empty and the key and right-click
            // handlers treat as a free slot.
            for (int i = 0; i < Rules.RackSize; i++) { rack.SetTile(Tile.notAnEmptySquare, i); }
            Invalidate();
        }

        public bool Empty()
        {
            for (int i = 0; i < Rules.RackSize; i++) { if (rack.GetTile(i) != Tile.notAnEmptySquare) return false; }
            return true;
        }

        protected override Tile TileDroppedOntoGrid(int x, int y, float proportionX, float proportionY, GridDisplay original, GridDisplaySquare originalSquare)
        {
            // A tile dragged from the bag must also turn a notATile slot on the user rack into
            // notAnEmptySquare. If that ReplaceTile fails, the drop is refused by returning
            // notATileOrEmptySquare.
            if (original == Program.MainDisplay.BagDisplay)
            {
                if (Program.MainDisplay.UserPlayerRackDisplay.ReplaceTile(Tile.notATile, Tile.notAnEmptySquare) == false)
                    return Tile.notATileOrEmptySquare;
            }
            return base.TileDroppedOntoGrid(x, y, proportionX, proportionY, original, originalSquare);
        }

        public override void RightClicked(int x, int y)
        {
            Tile t = Rack.GetTile(x);
            if (Tiles.RealTile(t))
            {
                // The slot is cleared only when the user rack's ReplaceTile accepts the tile in
                // place of a notAnEmptySquare slot.
                if (Program.MainDisplay.UserPlayerRackDisplay.ReplaceTile(Tile.notAnEmptySquare, t))
                    SetTile(Tile.notAnEmptySquare, x);
                Program.MainDisplay.CurrentMoveDisplay.CalculatePlay();
            }
        }

        protected override void GridDisplay_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter submits the move, as the Submit button would, instead of being read as a tile
            // letter.
            if (e.KeyChar == '\r')
            {
                if (Program.MainDisplay.CurrentMoveDisplay.SubmitButtonEnabled())
                    Program.MainDisplay.SubmitMove(true);
                return;
            }

            // A typed letter is taken from the user rack first. Only when the rack lacks it is it
            // drawn from the bag.
            Tile t = Tiles.AsciiToTile(char.ToUpper(e.KeyChar));
            if (Tiles.RealTile(t))
            {
                int x = Program.MainDisplay.UserPlayerRackDisplay.Rack.FindTile(t);
                if (x != -1)
                {
                    if (base.ReplaceTile(Tile.notAnEmptySquare, t))
                    {
                        Program.MainDisplay.UserPlayerRackDisplay.SetTile(Tile.notAnEmptySquare, x);
                        Program.MainDisplay.CurrentMoveDisplay.CalculatePlay();
                    }
                }
                else
                {
                    // Drawing from the bag needs a notATile slot on the user rack and at least one
                    // of that tile left in the displayed position's bag.
                    if ((Program.MainDisplay.UserPlayerRackDisplay.Rack.FindTile(Tile.notATile) != -1) &&
                        (Program.MainDisplay.DisplayGamePosition.Bag.Frequency((int)t) > 0))
                    {
                        if (base.ReplaceTile(Tile.notAnEmptySquare, t))
                        {
                            Program.MainDisplay.BagDisplay.Remove(t);
                            Program.MainDisplay.UserPlayerRackDisplay.ReplaceTile(Tile.notATile, Tile.notAnEmptySquare);
                        }
                    }
                }
            }
        }

        public override void SetTile(Tile tile, int x)
        {
            base.SetTile(tile, x);
            // The guard lets SetTile run before the main display or its current-move display
            // exists.
            if ((Program.MainDisplay != null) && (Program.MainDisplay.CurrentMoveDisplay != null))
            {
                Program.MainDisplay.CurrentMoveDisplay.CalculatePlay();
            }
        }

        protected override void GridDisplay_Paint(object sender, PaintEventArgs e)
        {
            if (Program.MainDisplay != null && Program.MainDisplay.ActualGamePosition != null)
            {
                dragMessage.Visible = (Program.MainDisplay.ActualGamePosition.CanExchange && Empty());
            }

            base.GridDisplay_Paint(sender, e);
        }

        private void InitializeComponent()
        {
            this.dragMessage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // dragMessage
            // 
            this.dragMessage.AutoSize = true;
            this.dragMessage.BackColor = System.Drawing.Color.Transparent;
            this.dragMessage.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.dragMessage.Location = new System.Drawing.Point(5, 28);
            this.dragMessage.Name = "dragMessage";
            this.dragMessage.Size = new System.Drawing.Size(142, 13);
            this.dragMessage.TabIndex = 0;
            this.dragMessage.Text = "(Drag tiles here to exchange)";
            // 
            // ExchangeDisplay
            // 
            this.Controls.Add(this.dragMessage);
            this.Name = "ExchangeDisplay";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
