/*
 * Shows one player's tile rack as a grid, taking its tiles from the displayed game position
 * through Rack and keeping a Draw that the current-move display reads. It handles each way a tile
 * moves on or off the rack: typing a letter, dragging in from the bag, clicking to place it at the
 * board indicator, and right-clicking to send it back to the bag or into the exchange. Tile.DRAW
 * marks a slot waiting for a tile from the bag, and Tile.PASS a slot whose tile went to the board
 * or the exchange. Painting sets the heading, Enabled and Disguised for the session type, so an AI
 * player's rack is shown as DRAW tiles while the bag still holds tiles.
 */
using System.Collections.Generic;
using System.Text;
using System;
using System.Windows.Forms;
using Torbevik.GameLogic;
using System.ComponentModel;

namespace Torbevik.Display
{
    public class RackDisplay : GameRackDisplay
    {
        /// <summary>
        /// Chooses which rack Rack returns; values at or above the actual position's player count
        /// make Rack null.
        /// </summary>
        int playerNumber;
        /// <summary>
        /// Replaced with a new Draw by every Reset.
        /// </summary>
        Draw draw;
        bool disguised = false;
        public int PlayerNumber
        {
            get { return playerNumber; }
            set { playerNumber = value; }
        }


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Draw Draw
        {
            get
            {
                return draw;
            }
            set
            {
                draw = value;
                // Repaints so the new draw shows at once.
                Invalidate();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Rack Rack
        {
            get
            {
                // Because this is a derived class, this can get called during design mode
                // In this case all kinds of variables are null
                if (DesignMode || Torbevik.Program.MainDisplay == null || Torbevik.Program.MainDisplay.DisplayGamePosition == null || Torbevik.Program.MainDisplay.ActualGamePosition == null || playerNumber >= Torbevik.Program.MainDisplay.ActualGamePosition.NumberPlayers)
                    return null;
                // The rack comes from DisplayGamePosition, which may be an earlier position,
                // although the bound above is checked against ActualGamePosition.
                return Program.MainDisplay.DisplayGamePosition.Rack(playerNumber);
            }
        }


        /// <summary>
        /// Read by GetSquare and overwritten on every paint, so a value set from outside lasts only
        /// until the next paint.
        /// </summary>
        public bool Disguised
        {
            get { return disguised; }
            set { disguised = value; }
        }

        public RackDisplay()
        {
            InitializeComponent();
            // Runs in the designer as well, which is why Reset guards each use of
            // Program.MainDisplay.
            Reset();
        }

        public void Reset()
        {
            draw = new Draw();
            // Takes playerNumber as it is now; if PlayerNumber is set later, the draw keeps the
            // old number until Reset is called again.
            draw.PlayerNumber = playerNumber;
            // In recreate mode the user is the player to move, and in a duplicate game player 0.
            // Painting shows that too, but the play is worked out for the user before the next
            // paint.
            if (Program.MainDisplay != null && Program.MainDisplay.GameSession is RecreateGameSession)
                Enabled = Program.MainDisplay.DisplayGamePosition.PlayerTurn == playerNumber;
            else if (Program.MainDisplay != null && Program.MainDisplay.GameSession is DuplicateGame)
                Enabled = playerNumber == 0;
            Invalidate();
        }

        public override GridDisplaySquare GetSquare(int x, int y)
        {
            GridDisplaySquare square = base.GetSquare(x, y);
            // While disguised, each real tile is reported as DRAW, so the rack paints as hidden
            // tiles.
            if (Disguised && Tiles.RealTile(square.tileInGrid.tileCode))
                square.tileInGrid.tileCode = Tile.DRAW;
            return square;
        }

        protected override void GridDisplay_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The key is upper-cased before it is turned into a tile; keys that give no real tile
            // are ignored.
            Tile tile = Tiles.AsciiToTile(Char.ToUpper(e.KeyChar));
            if (Tiles.RealTile(tile))
            {
                // The && means the bag is only asked for the tile when the rack has a DRAW slot to
                // fill, and the slot is filled only if the bag gave up the tile.
                if (Rack.FindTile(Tile.DRAW) != -1 &&
                    Program.MainDisplay.BagDisplay.Remove(tile))
                {
                    ReplaceTile(Tile.DRAW, tile);
                }

                // This step runs after the bag step, not instead of it: if the typed tile sits in
                // the exchange, it comes back to this rack when the rack has a PASS gap.
                int i = Program.MainDisplay.ExchangeDisplay.Rack.FindTile(tile);
                if (i != -1)
                {
                    if (Rack.FindTile(Tile.PASS) != -1)
                    {
                        // The tile goes into this rack's first gap, and the exchange slot it was
                        // found in is cleared.
                        if (ReplaceTile(Tile.PASS, tile))
                        {
                            // Clears the exchange slot only after the rack took the tile, so the
                            // tile is never lost.
                            Program.MainDisplay.ExchangeDisplay.SetTile(Tile.PASS, i);
                        }

                    }
                }

            }
        }

        protected override Tile TileDroppedOntoGrid(int x, int y, float proportionX, float proportionY, GridDisplay original, GridDisplaySquare originalSquare)
        {
            int nearestDistance = int.MaxValue; // some big number

            // A tile dragged from the bag goes into the DRAW slot whose column is nearest the drop
            // column; the row is ignored. Example: DRAW slots at 1 and 4 with a drop at column 5
            // give dx 4 and 1, so slot 4. On a tie the strict < keeps the leftmost slot.
            if (original == Program.MainDisplay.BagDisplay)
            {
                int positionX = -1; ;
                for (int count = 0; count != Rules.RackSize; count++)
                {
                    Tile tile = Rack.GetTile(count);
                    if (tile == Tile.DRAW)
                    {
                        int dx = Math.Abs(x - count);
                        if (dx < nearestDistance)
                        {
                            nearestDistance = dx;
                            positionX = count;
                        }
                    }
                }
                // No DRAW slot means nowhere for a bag tile to go, so the drop is refused with
                // ERROR.
                if (positionX == -1)
                {
                    return Tile.ERROR;
                }

                SetTile(originalSquare.tileInGrid.tileCode, positionX);
                return Tile.PASS;    // ensure other will not remove
            }

            // Normal case    
            return base.TileDroppedOntoGrid(x, y, proportionX, proportionY, original, originalSquare);
        }

        /// <summary>
        /// Right-clicks do nothing when there is no current position or exchanging is not allowed.
        /// </summary>
        public override void RightClicked(int x, int y)
        {
            {
                if (Program.MainDisplay.GameSession.CurrentGamePosition == null)
                    return;
                if (!Program.MainDisplay.GameSession.CurrentGamePosition.CanExchange)
                    return;
            }

            Tile tile = Rack.GetTile(x);

            if (Tiles.RealTile(tile))
            {

                // A tile that came from the draw goes back to the bag and its slot turns back into
                // DRAW; any other real tile moves into a PASS gap in the exchange and leaves PASS
                // behind. If the exchange has no gap, nothing changes.
                if (Program.MainDisplay.CurrentMoveDisplay.InDraw(tile))
                {
                    Program.MainDisplay.BagDisplay.Add(tile);
                    SetTile(Tile.DRAW, x);
                }
                else if (Program.MainDisplay.ExchangeDisplay.ReplaceTile(Tile.PASS, tile))
                {
                    SetTile(Tile.PASS, x);
                }
            }
        }

        protected override void GridDropFinal(int originalX, int originalY, GridDisplay other, GridDisplaySquare originalSquare, Tile replacementTile)
        {
            // After a rack tile is dragged onto the bag, its slot becomes DRAW again, ready for
            // another bag tile.
            if (other == Program.MainDisplay.BagDisplay)
            {
                SetTile(Tile.DRAW, originalX);
            }
            else base.GridDropFinal(originalX, originalY, other, originalSquare, replacementTile);
        }

        /// <summary>
        /// Returns true only when the click placed a tile, so other handling can be skipped.
        /// </summary>
        protected override bool MouseButtonClicked(int x, int y)
        {
            if (Rack != null)
            {
                // CLick to add the tile to the board at indicator if possible    
                Tile tile = Rack.GetTile(x);
                if (Tiles.RealTile(tile) && Program.MainDisplay.BoardDisplay.CanPlaceAtIndicator())
                {
                    Program.MainDisplay.BoardDisplay.PlaceAtIndicator(tile);
                    // Replaces a slot holding this tile with PASS, marking the gap the placed tile
                    // left.
                    ReplaceTile(tile, Tile.PASS);
                    return true;
                }
            }
            return false;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // RackDisplay
            // 
            this.Name = "RackDisplay";
            this.VisibleChanged += new System.EventHandler(this.RackDisplay_VisibleChanged);
            this.EnabledChanged += new System.EventHandler(this.RackDisplay_EnabledChanged);
            this.ResumeLayout(false);

        }

        protected override void GridDisplay_Paint(object sender, PaintEventArgs e)
        {
            // Initially set the background and heading 
            bool disguised = false;
            if (Program.MainDisplay != null && Program.MainDisplay.DisplayGamePosition != null)
            {
                DuplicateGame duplicateGame = Program.MainDisplay.GameSession as DuplicateGame;
                StringBuilder header = new StringBuilder();

                // "* " marks the player to move while the game is still going.
                if (!Program.MainDisplay.DisplayGamePosition.GameOver &&
                    Program.MainDisplay.DisplayGamePosition.PlayerTurn == playerNumber)
                {
                    header.Append("* ");
                }
                if (duplicateGame != null)
                {
                    // In a duplicate game only player 0's rack can be used.
                    Enabled = playerNumber == 0;
                    Heading = header.Append("Tile rack").ToString(); 
                }
                else
                {
                    TwoPlayerGame game = Program.MainDisplay.GameSession as TwoPlayerGame;
                    header.Append(Program.MainDisplay.GameSession.PlayerNameAndScore(playerNumber));
                    if (game == null)
                    {
                        // Sessions that are neither duplicate nor two-player enable only the rack
                        // of the player whose turn it is.
                        Enabled = (Program.MainDisplay.DisplayGamePosition.PlayerTurn == playerNumber);
                    }
                    else if (Program.MainDisplay.ActualGamePosition.GameOver)
                    {
                        // Once a two-player game is over, the same turn-based rule applies.
                        Enabled = (Program.MainDisplay.DisplayGamePosition.PlayerTurn == playerNumber);  // allow all
                    }
                    else
                    {
                        // During a two-player game human racks stay enabled, while an AI rack is
                        // disabled and disguised for as long as the bag holds tiles.
                        AIPlayer ai = game.GetAIPlayer(playerNumber);
                        if (ai == null)
                        {
                            Enabled = true;
                        }
                        else
                        {
                            Enabled = false;
                            disguised = Program.MainDisplay.DisplayGamePosition.Bag.Total > 0;
                        }

                    }
                    Heading = header.ToString();
                }
            }
            else
                Heading = "Tile Rack";

            // Set before the base paint so GetSquare sees the value for this paint.
            Disguised = disguised;   // Do not reveal rack in certain situations, depending upon the game
            base.GridDisplay_Paint(sender, e); // call default
        }

        public void Shuffle()
        {
            // Shuffle and Sort do nothing when there is no rack to act on.
            if (Rack != null)
            {
                Rack.Shuffle();
                Invalidate();
            }
        }
        public void Sort()
        {
            if (Rack != null)
            {
                Rack.Sort();
                Invalidate();
            }
        }

        public override void HeadingDoubleClicked()
        {
            // Double clicking header removes all tiles 
            Program.MainDisplay.CancelMove();
            // Sorts only after CancelMove, so the tiles CancelMove brings back are sorted too.
            Sort();
        }

        private void RackDisplay_VisibleChanged(object sender, EventArgs e)
        {
            // The extra buttons show only while the rack is both visible and enabled; this handler
            // and the EnabledChanged one keep that in step.
            if (Program.MainDisplay != null)
                Program.MainDisplay.SetRackExtraButtonsVisible(playerNumber, Visible && Enabled);
        }

        private void RackDisplay_EnabledChanged(object sender, EventArgs e)
        {
            Program.MainDisplay.SetRackExtraButtonsVisible(playerNumber, Visible && Enabled);

        }
    }
}
