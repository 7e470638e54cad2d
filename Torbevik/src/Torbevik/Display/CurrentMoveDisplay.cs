/*
 * Shows the move the user is putting together, the tiles being drawn from the bag, and the Submit
 * Play and Return tiles buttons. CalculatePlay works the move out from the rack, exchange and
 * board displays reached through Program.MainDisplay, stores it in action, and then
 * CaculateDisplay refreshes the labels, the tooltip and which buttons are enabled. The draw is not
 * held here: it belongs to the user's rack display, and AddToDraw, RemoveFromDraw and InDraw read
 * or change that shared object. The buttons hand off to MainDisplay.SubmitMove and CancelMove.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System;
using Torbevik.GameLogic;
using System.ComponentModel;
using Torbevik.GameLogic.DictServices;
using Action = Torbevik.GameLogic.Action;

namespace Torbevik.Display
{
    public class CurrentMoveDisplay : GameControl
    {
        private Label drawLabel;
        private Button cancelButton;
        private Button submitButton;
        private Label gameMove;
        private ToolTip toolTip1;
        private IContainer components;
        /// <summary>
        /// Null means no valid play; CaculateDisplay then shows "Not a valid play".
        /// </summary>
        protected Action action = null;
        public Action Action { 
            get { return action; }
            set { action = value; }
        }
        /// <summary>
        /// Returns null until both the main display and the user's rack display exist, as in the
        /// designer.
        /// </summary>
        public Draw Draw
        {
            get
            {
                if (Program.MainDisplay == null  || Program.MainDisplay.UserPlayerRackDisplay == null)
                    return null;
                return Program.MainDisplay.UserPlayerRackDisplay.Draw;
            }
        }
        private ControlResizer resizer = new ControlResizer();

        /// <summary>
        /// Checked only when CaculateDisplay recalculates the submit button, so changing it has no
        /// effect until the next CalculatePlay.
        /// </summary>
        private bool canSubmit = true;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool CanSubmit
        {
            get { return canSubmit; }
            set { canSubmit = value; }
        }
        public bool SubmitButtonEnabled() { return submitButton.Enabled; }
        /// <summary>
        /// This will calculate the resultant action as a Pass, Exchange or BoardMove
        /// </summary>
        public void CalculatePlay()
        {
            Invalidate();
            // If the user's rack still holds exactly the tiles of the actual position, with any
            // tiles drawn from the bag, nothing was placed or exchanged, so the move is a pass.
            TileSet rackTiles = Program.MainDisplay.ActualGamePosition.Rack(Program.MainDisplay.UserPlayer()).TileSet;
            // A clone of the draw, so adding its tiles to rackTiles leaves the rack display's draw
            // untouched.
            Draw draw = CalculateDraw();
            if (draw != null)
                rackTiles.Add(draw.DrawTiles);
            if (Program.MainDisplay.UserPlayerRackDisplay.Rack.TileSet.Matches(rackTiles))
            {
                action = new Pass();
                action.PlayerNumber = Program.MainDisplay.UserPlayer();
            }
            else
            {
                // When tiles are both set for exchange and placed on the board, neither move is
                // taken and action becomes null, which shows as an invalid play.
                Action exchange = Program.MainDisplay.ExchangeDisplay.CalculatePlay();
                Action boardMove = Program.MainDisplay.BoardDisplay.CalculatePlay();
                if (exchange != null && boardMove != null)
                     action = null;
                else if (exchange != null)
                    action = exchange;
                else 
                    action = boardMove;
            }
            CaculateDisplay();
        }

        /// <summary>
        /// Returns the draw, if any!.
        /// </summary>
        /// <returns> Draw or null if no draw in effect</returns>
        public Draw CalculateDraw()
        {
            Draw draw = Draw;
            // A draw holding zero tiles counts as no draw.
            if (draw != null && draw.DrawTiles.Total > 0)
            {
                return (Draw) Draw.Clone();
            }

            return null;
        }

        protected void CaculateDisplay()
        {
            MainDisplay mainDisplay = Program.MainDisplay;
            // Without a main display there is no game to read, so sample text is shown instead.
            if (mainDisplay == null)
            {
                drawLabel.Text = "Drew AEIRNST";
                gameMove.Text = "H8 RETAINS 60";
                return;
            }
            Draw draw = Draw;
            if (draw == null || (draw.DrawTiles).Total == 0)
               drawLabel.Text = "";
            else
               drawLabel.Text = draw.ToString();
            if (action == null)
                    gameMove.Text = "Not a valid play";
            else gameMove.Text = action.ToString();
            // Submit can only be enabled when there is a draw or an action; otherwise the else
            // branch disables it.
            if ((draw != null && draw.DrawTiles.Total > 0) || action != null)
            {

                toolTip1.SetToolTip(gameMove, ""); // reset
                TwoPlayerGame game = Program.MainDisplay.GameSession as TwoPlayerGame;
                if (game != null)
                {
                    // The turn is taken from CurrentGamePosition, while the rule below reads
                    // ActualGamePosition and showingMoveIndex.
                    if (game.GetAIPlayer(game.CurrentGamePosition.PlayerTurn) != null)
                    {
                        submitButton.Enabled = false; // do not submit if it is the AI's turn
                    }
                    else
                    {
                        // Submit is allowed only when viewing the latest position of a game still
                        // going: showingMoveIndex must be at least the last history index, e.g. 5
                        // with 6 history entries.
                        submitButton.Enabled = canSubmit && !Program.MainDisplay.ActualGamePosition.GameOver && (Program.MainDisplay.showingMoveIndex >= Program.MainDisplay.ActualGamePosition.History.Count - 1);
                    }
                    
                }
                else
                {
                    // Sessions that are not two-player games use the same rule without the AI-turn
                    // check.
                    submitButton.Enabled = canSubmit && !Program.MainDisplay.ActualGamePosition.GameOver && (Program.MainDisplay.showingMoveIndex >= Program.MainDisplay.ActualGamePosition.History.Count - 1);
                }
                BoardMove bm = action as BoardMove;
                if (bm != null)
                {
                    // A board move with no invalid words reports PlayableMoveRegistered to the
                    // how-to-play control; one with invalid words has its label and tooltip
                    // replaced and submit turned off, overriding the enablement set above.
                    if (bm.InvalidWordsString == null)
                        Program.MainDisplay.HowToPlayControl.SetEvent(AdviceEvent.PlayableMoveRegistered);
                    if (bm.InvalidWordsString != null)
                    {
                        gameMove.Text = "Invalid words: " + bm.InvalidWordsString;
                        toolTip1.SetToolTip(gameMove, "Invalid words:" + bm.InvalidWordsString);
                        submitButton.Enabled = false;
                    }
                }
            }
            else
            {
                submitButton.Enabled = false; // nothing to submit!
                toolTip1.SetToolTip(gameMove, ""); // reset
            }
            // Set on both branches: Return tiles is usable whenever the board has newly placed
            // tiles or the exchange display is not empty.
            cancelButton.Enabled = Program.MainDisplay.BoardDisplay.AnyNew() || !Program.MainDisplay.ExchangeDisplay.Empty();
        }
        public CurrentMoveDisplay()
        {
            InitializeComponent();

            // Recorded after InitializeComponent so the resizer keeps the designed sizes and
            // positions as its base for later Resize calls.
            resizer.RecordControlSizesAndPositions(this, 0);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.drawLabel = new System.Windows.Forms.Label();
            this.gameMove = new System.Windows.Forms.Label();
            this.cancelButton = new System.Windows.Forms.Button();
            this.submitButton = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // drawLabel
            // 
            this.drawLabel.AutoSize = true;
            this.drawLabel.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.drawLabel.ForeColor = System.Drawing.Color.White;
            this.drawLabel.Location = new System.Drawing.Point(179, 11);
            this.drawLabel.Name = "drawLabel";
            this.drawLabel.Size = new System.Drawing.Size(139, 21);
            this.drawLabel.TabIndex = 0;
            this.drawLabel.Text = "Draw: AEIRNST";
            // 
            // gameMove
            // 
            this.gameMove.AutoSize = true;
            this.gameMove.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.gameMove.ForeColor = System.Drawing.Color.White;
            this.gameMove.Location = new System.Drawing.Point(10, 11);
            this.gameMove.Name = "gameMove";
            this.gameMove.Size = new System.Drawing.Size(163, 21);
            this.gameMove.TabIndex = 1;
            this.gameMove.Text = "A1 ETAERIOS (99)";
            // 
            // cancelButton
            // 
            this.cancelButton.BackColor = System.Drawing.SystemColors.Control;
            this.cancelButton.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cancelButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cancelButton.Location = new System.Drawing.Point(110, 39);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(87, 23);
            this.cancelButton.TabIndex = 10;
            this.cancelButton.Text = "Return tiles";
            this.cancelButton.UseVisualStyleBackColor = false;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // submitButton
            // 
            this.submitButton.BackColor = System.Drawing.SystemColors.Control;
            this.submitButton.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.submitButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.submitButton.Location = new System.Drawing.Point(7, 39);
            this.submitButton.Name = "submitButton";
            this.submitButton.Size = new System.Drawing.Size(87, 23);
            this.submitButton.TabIndex = 9;
            this.submitButton.Text = "Submit Play";
            this.submitButton.UseVisualStyleBackColor = false;
            this.submitButton.Click += new System.EventHandler(this.submitButton_Click);
            // 
            // CurrentMoveDisplay
            // 
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.submitButton);
            this.Controls.Add(this.gameMove);
            this.Controls.Add(this.drawLabel);
            this.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Name = "CurrentMoveDisplay";
            this.Size = new System.Drawing.Size(341, 69);
            this.Load += new System.EventHandler(this.CurrentMoveDisplay_Load);
            this.Resize += new System.EventHandler(this.CurrentMoveDisplay_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Does nothing when there is no draw; otherwise adds the tile code to the shared draw.
        /// </summary>
        public void AddToDraw(Tile tile)
        {
            Draw draw = Draw;
            if (draw == null)
                return;

            Draw.DrawTiles.Add((int) tile);
            Invalidate();
        }
        /// <summary>
        /// Reads Draw with no null check, so it needs the user's rack display to exist.
        /// </summary>
        public void RemoveFromDraw(Tile tile) {
            Draw.DrawTiles.Remove((int)tile);
            Invalidate();
        }
        public bool InDraw(Tile tile)
        {
            Draw draw = Draw;
            if (draw == null)
                return false;

            // True when the draw holds at least one copy of the tile.
            return Draw.DrawTiles.Frequency((int)tile) > 0;
        }


        private void cancelButton_Click(object sender, EventArgs e)
        {
            Program.MainDisplay.CancelMove();
        }

        private  void submitButton_Click(object sender, EventArgs e)
        {
            Program.MainDisplay.SubmitMove(false);
        }

        /// <summary>
        /// Only drops the action; the labels keep their text until CaculateDisplay runs again.
        /// </summary>
        public void Clear()
        {
            action = null;
            Invalidate();
        }

        private void CurrentMoveDisplay_Load(object sender, EventArgs e)
        {

        }

        private void CurrentMoveDisplay_Resize(object sender, EventArgs e)
        {
            // Rescales the child controls from the layout recorded in the constructor.
            resizer.Resize(this);
        }
    }
}
