/*
 * Runs a duplicate game one turn at a time inside a game panel. Moves the player tries are scored,
 * checked against the dictionary and placed in a list by score, while a queued background worker
 * gathers the valid moves of the actual position. Show Best merges those computed moves into the
 * list, sorts it, and compares the player's best move with the best available. It also keeps a
 * clone of the session with the turn already played, which GameToSave hands out until Next Turn is
 * pressed. Next Turn plays the chosen move into the live session, and TurnReset clears the turn
 * and starts the next search; Next is enabled only by a reveal, so the order is TurnReset, tries,
 * reveal_Click, NextClick.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Torbevik.GameLogic;
using Torbevik.GameLogic.DictServices;

namespace Torbevik.Display
{
    /// <summary>
    /// This class extends the GameControl made to add controls used only for the Duplicate Game.
    /// </summary>
    public class DuplicateDisplay : GameControl
    {
        private IContainer components;
        private ListBox listBox1;
        private Label yourBest;
        private Label theBest;
        private Label playerScoreLabel;
        private Button reveal;
        private Button next;
        private Label yourBestPercent;
        private Label playerScorePercent;
        private Button hint;
        private MiscControls.QueuedBackgroundWorker moveFinderBackgroundWorker;

        /// <summary>
        /// Highest-scoring move the player has tried this turn, or null if none. At reveal it also
        /// seeds bestActualMove.
        /// </summary>
        private BoardMove bestUserMove;
        /// <summary>
        /// Highest-scoring move known this turn. After a reveal it starts as the player's best, so
        /// a computed move replaces it only with a strictly higher score.
        /// </summary>
        private BoardMove bestActualMove;
        /// <summary>
        /// Moves the player added this turn. Computed moves that match one are removed, so any left
        /// after a reveal were not found by the search.
        /// </summary>
        private List<BoardMove> userMoves;
        /// <summary>
        /// Every entry for this turn, player-added and computed; it is sorted and shown at reveal.
        /// </summary>
        private List<BoardMoveInList> allMoves;
        /// <summary>
        /// Valid moves of the actual position, written by the background worker or, while that
        /// worker is still busy, filled on the UI thread.
        /// </summary>
        private List<GameMove> moves;
        /// <summary>
        /// Bonus added to the rating of each player-added move, shrinking by a factor of 0.9 per
        /// addition.
        /// </summary>
        private float userSupplement;
        private Result currentResult;
        /// <summary>
        /// Session cloned and advanced at reveal; while it is non-null, the displayed result and
        /// the saved game come from it.
        /// </summary>
        private DuplicateGame gameSessionCalculatedAtReveal;
        /// <summary>
        /// While non-zero, listBox1_SelectedIndexChanged ignores selection changes made by code.
        /// </summary>
        private int suspendListChangeAction;
        /// <summary>
        /// Records the designed sizes and positions so that DuplicateDisplay_Paint can later
        /// rescale the controls.
        /// </summary>
        public DuplicateDisplay()
        {
            InitializeComponent();
            _sizer.RecordControlSizesAndPositions(this, 0);
        }

        /// <summary>
        /// Player has attempted to play a move.
        /// </summary>
        /// <param name="boardMove"></param>
        public void AddDuplicateMove(BoardMove boardMove)
        {
            // Scores the move on the actual position and collects each word it forms, so each word
            // can be checked.
            List<WordAndScore> newWordsScores;
            Program.MainDisplay.ActualGamePosition.Score(boardMove, out newWordsScores);

            // If any invalid words then do not add to list
            foreach (WordAndScore wordAndScore in newWordsScores)
            {
                if (!Program.MainDisplay.GameSession.
                        CurrentGamePosition.RuleSettings.Dictionary.Exists(wordAndScore.word))
                {
                    // A move that forms any word missing from the dictionary is dropped without
                    // notice.
                    return;
                }
            }

            // Returns the list row the move was inserted at, or -1 if it was a duplicate.
            int index = AddMoveToList(boardMove, true);
            // Selecting the new row by code must not run the board-preview handler.
            suspendListChangeAction++;
            if (index != -1)
            {
                listBox1.BeginUpdate();
                listBox1.SelectedIndex = index;
                listBox1.EndUpdate();
            }
            suspendListChangeAction--;
            // Redraws the board from the actual position after the new row is selected.
            Program.MainDisplay.UpdateFromGamePosition(Program.MainDisplay.ActualGamePosition);
        }

        /// <summary>
        /// A valid move has been attempted.
        /// If it has a higher score than any move in the game then it
        /// becomes the new best move.
        /// </summary>
        /// <param name="boardMove"></param>
        /// <param name="userAdded"></param>
        /// <returns></returns>
        private int AddMoveToList(BoardMove boardMove, bool userAdded)
        {
            // see if this move's already in the list
            string moveAsString = boardMove.ToString();
            // Duplicates are found by comparing text forms, not by reference.
            foreach (BoardMove m in userMoves)
            {
                if (m.ToString().CompareTo(moveAsString) == 0)
                {
                    // A computed move equal to a player move is not added twice; the player's
                    // entry stays in allMoves and keeps its highlight.
                    if (!userAdded)
                    {
                        // removing solution found by player - this makes yourBest = bestActual
                        userMoves.Remove(m);
                    }
                    // Either way the move is not inserted, so no row index is returned.
                    return -1;
                }
            }

            BoardMoveInList moveInList = new BoardMoveInList();
            // The rating starts at the raw score; only player moves get a supplement.
            moveInList.positionRating = boardMove.Score;
            moveInList.boardMove = boardMove;
            moveInList.userAdded = userAdded;

            if (userAdded)
            {
                // give the solution found by the player a slight edge so they can
                // see where their solution has been placed in the hierarchy
                moveInList.positionRating += userSupplement;
                userSupplement *= 0.9f;

                userMoves.Add(boardMove);
                allMoves.Add(moveInList);

                if (bestUserMove == null || boardMove.Score > bestUserMove.Score)
                {
                    bestUserMove = boardMove;
                    yourBest.Text = "Best found : " + boardMove.ToString();
                }

                int i;
                // Walks up from the end past rows with a lower score and inserts after the last
                // row whose score is equal or higher. With scores 30,20,10, a new 20 goes in at
                // index 2, giving 30,20,20,10.
                for (i = listBox1.Items.Count; i >= 0; i--)
                {
                    if (i == 0)
                    {
                        listBox1.Items.Insert(i, moveInList);
                        break;
                    }
                    else if (boardMove.Score > ((BoardMoveInList)listBox1.Items[i - 1]).boardMove.Score)
                    {
                    }
                    else
                    {
                        listBox1.Items.Insert(i, moveInList);
                        break;
                    }
                }
                // Before a reveal the list holds only player moves, so this index is the new
                // move's rank among them.
                return i;
            }
            else
            {
                // Computed moves only update the best available and are not shown until reveal
                // rebuilds the list.
                if (bestActualMove == null || boardMove.Score > bestActualMove.Score)
                {
                    bestActualMove = boardMove;
                    theBest.Text = "Best available : " + boardMove.ToString();
                }
                allMoves.Add(moveInList);
            }
            return -1;
        }

        /// <summary>
        /// Make it look like the board is in the same state as when the move in the
        /// clicked list item was played by the computer. i.e. back in the past.
        /// </summary>
        private void listBox1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Selection changes made by code are ignored.
            if (suspendListChangeAction != 0)
            {
                return;
            }
            GamePosition actualPosition = Program.MainDisplay.ActualGamePosition;
            if (listBox1.SelectedIndex != -1)
            {
                if (listBox1.SelectedIndex != 0)
                {
                    // Clicking any row but the top one raises the list-clicked advice.
                    Program.MainDisplay.HowToPlayControl.SetEvent(AdviceEvent.ListClicked);
                }
                BoardMove move = ((BoardMoveInList)listBox1.Items[listBox1.SelectedIndex]).boardMove;

                // Redraws the actual position, then lays the selected move over it as a preview.
                Program.MainDisplay.showingMoveIndex = actualPosition.History.Count - 1;
                Program.MainDisplay.UpdateFromGamePosition(actualPosition);
                Program.MainDisplay.ApplyMoveToBoard(move);
                Program.MainDisplay.CurrentMoveDisplay.Action = move;
            }
        }

        /// <summary>
        /// New game.
        /// </summary>
        public void Reset()
        {
            // Unlike TurnReset, this also clears the whole-game score labels.
            playerScoreLabel.Text = "";
            playerScorePercent.Text = "";

            TurnReset();
            UpdateResultAndDisplay();
            if (Program.MainDisplay != null)
            {
                Program.MainDisplay.HowToPlayControl.SetEvent(AdviceEvent.NewDuplicateGameStarted);
            }
        }

        /// <summary>
        /// Reset when next turn happens
        /// </summary>
        private void TurnReset()
        {
            listBox1.Items.Clear();
            userMoves = new List<BoardMove>();
            allMoves = new List<BoardMoveInList>();
            bestUserMove = null;
            bestActualMove = null;
            hint.Visible = true;

            // Show Best is offered only while the game runs and the player to move still holds
            // tiles.
            if (!DuplicateGameSession.CurrentGamePosition.GameOver &&
                    Program.MainDisplay.ActualGamePosition.Rack(
                    Program.MainDisplay.ActualGamePosition.PlayerTurn).TileSet.Total > 0)
            {
                reveal.Enabled = true;
            }
            else
            {
                reveal.Enabled = false;
            }

            yourBest.Text = "";
            theBest.Text = "";
            yourBestPercent.Text = "";
            next.Enabled = false;

            if (Program.MainDisplay != null && Program.MainDisplay.CurrentMoveDisplay != null)
            {
                Program.MainDisplay.CurrentMoveDisplay.CanSubmit = true;
            }

            // The supplement restarts for each turn.
            userSupplement = 0.9f;

            // A search asked for while the previous one still runs is kept and started when that one
            // ends. The worker casts its argument to GamePositionWithoutHistory, so the actual
            // position must be of that type.
            moveFinderBackgroundWorker.RunWorkerAsync(Program.MainDisplay.ActualGamePosition);
        }

        /// <summary>
        /// Method called when needed to draw a line in the listbox to the screen.
        /// </summary>
        private void listBox1_DrawItem(object sender, DrawItemEventArgs e)
        {
            // The list is owner-drawn, so every row is painted here.
            e.DrawBackground();
            e.DrawFocusRectangle();
            if (e.Index != -1)
            {
                BoardMoveInList bml = (BoardMoveInList)((ListBox)sender).Items[e.Index];
                SolidBrush b;
                Font f;
                if (bml.userAdded)
                {
                    // Player-added rows are drawn bold and blue so they stand out among the
                    // computed moves.
                    f = new Font(e.Font, FontStyle.Bold);
                    // if selected draw text in a blue that contrasts with the highlight
                    if ((e.State & DrawItemState.Selected) != 0)
                    {
                        b = new SolidBrush(Color.LightBlue);
                    }
                    else
                    {
                        b = new SolidBrush(Color.Blue);
                    }
                }
                else
                {
                    b = new SolidBrush(e.ForeColor);
                    f = e.Font;
                }

                e.Graphics.DrawString(bml.ToString(), f, b, e.Bounds);
                // The brush is made for each row and freed once the row is drawn.
                b.Dispose();
                // The list's own font is left to the list.
                if (bml.userAdded)
                {
                    f.Dispose();
                }
            }
        }

        /// <summary>
        /// Display the best solution, by submitting the move provided by the player, if any.
        /// </summary>
        private void reveal_Click(object sender, System.EventArgs e)
        {
            // Once the reveal happens, no more moves can be tried this turn; only Next remains.
            reveal.Enabled = false;
            next.Enabled = true;
            hint.Visible = false;

            Program.MainDisplay.HowToPlayControl.SetEvent(AdviceEvent.ShowBestPressed);

            if (Program.MainDisplay.CurrentMoveDisplay.SubmitButtonEnabled())
            {
                // A move still on the board is submitted first, so it counts as the player's try.
                Program.MainDisplay.SubmitMove(false);
            }

            if (bestUserMove != null)
            {
                // Starting the best available at the player's best means a computed move of equal
                // score keeps the player's move as best.
                bestActualMove = bestUserMove;
                theBest.Text = "Best available : " + bestActualMove.ToString();
            }

            Program.MainDisplay.CurrentMoveDisplay.CanSubmit = false;
            // Setting -1 runs the selection handler, which does nothing for -1.
            listBox1.SelectedIndex = -1;

            // While the search still runs, this turn's moves are found here, so that moves holds
            // this turn's results. Waiting for it would never end: the worker is marked free by a
            // message to this thread.
            if (moveFinderBackgroundWorker.IsBusy)
            {
                moves = new List<GameMove>(Program.MainDisplay.ActualGamePosition.GetValidMoves());
            }

            if (moves.Count > 0)
            {
                foreach (BoardMove move in moves)
                {
                    // Matching player moves are removed from userMoves here, and the computed
                    // duplicates are not added.
                    AddMoveToList(move, false);
                }

                // Player moves the search never produced are reported in a message box.
                if (userMoves.Count != 0)
                {
                    StringBuilder sb = new StringBuilder("ERROR - Moves not found: ");
                    bool notFirst = false;
                    foreach (BoardMove m in userMoves)
                    {
                        if (notFirst)
                        {
                            sb.Append(", ");
                        }
                        notFirst = true;
                        sb.Append(m.ToString());
                    }
                    MessageBox.Show(sb.ToString());
                }
                // Sorting uses the ordering of BoardMoveInList, and the rebuilt list replaces the
                // score-ordered player rows.
                NSort.QuickSorter sorter = new NSort.QuickSorter();
                sorter.Sort(allMoves);
                listBox1.BeginUpdate();
                listBox1.Items.Clear();
                listBox1.Items.AddRange(allMoves.ToArray());
                listBox1.EndUpdate();

                float percent;
                if (bestUserMove == null)
                {
                    yourBest.Text = "No move found ";
                    percent = 0f;
                }
                else
                {
                    // The product and division run in integer arithmetic before conversion to
                    // float, so 17 out of 24 gives 1700/24 = 70 and shows 70%.
                    percent = 100 * bestUserMove.Score / bestActualMove.Score;
                }

                yourBestPercent.Text = percent.ToString("G7") + "%";

                // Exactly matching the best available is shown in red.
                if (percent == 100)
                {
                    yourBestPercent.ForeColor = Color.Red;
                }
                else
                {
                    yourBestPercent.ForeColor = Color.Black;
                }

                // Selecting the top row by code previews its move on the board.
                listBox1.SelectedIndex = 0;
            }
            else
            {
                theBest.Text = "No valid moves possible.";
            }

            // The session is advanced on a clone, so saving after a reveal stores the turn as
            // played while the live session waits for Next.
            gameSessionCalculatedAtReveal = (DuplicateGame)DuplicateGameSession.Clone();
            gameSessionCalculatedAtReveal.NextMove(bestUserMove, bestActualMove, Program.MainDisplay.Random);
            Program.MainDisplay.PreserveProgress();
            UpdateResultAndDisplay();
        }

        /// <summary>
        /// Return gameSession to save to settings. If solution shown the
        /// game state will be one following deduction of best move played.
        /// </summary>
        /// <returns>Current game</returns>
        public GameSession GameToSave()
        {
            try
            {
                // Next is enabled only between a reveal and Next or LeaveRevealedTurn, which is
                // when the clone is current.
                if (next.Enabled)
                {
                    return gameSessionCalculatedAtReveal;
                }
            }
            catch
            {
            }
            // Falls back to the live session when no reveal is pending, or when checking the
            // button throws.
            return DuplicateGameSession;
        }

        /// <summary>
        /// The window is set up for a game anew (another game, or changed settings), so a
        /// revealed turn is neither saved nor holds back the submits of the game shown.
        /// </summary>
        public void LeaveRevealedTurn()
        {
            // Clearing the clone makes UpdateResultAndDisplay and GameToSave use the live session
            // again.
            gameSessionCalculatedAtReveal = null;
            next.Enabled = false;
            Program.MainDisplay.CurrentMoveDisplay.CanSubmit = true;
        }

        /// <summary>
        /// Play the move given, which is the player's submission (if valid)
        /// or bestActualMove if not.
        /// </summary>
        private void NextClick()
        {
            gameSessionCalculatedAtReveal = null;
            // The best available is played by default.
            BoardMove move = bestActualMove;
            // The exact type is checked, so subclasses of BoardMove are not taken as the player's
            // move.
            if (Program.MainDisplay.CurrentMoveDisplay.Action != null && Program.MainDisplay.CurrentMoveDisplay.Action.GetType() == typeof(BoardMove))
            {
                BoardMove playerMove = (BoardMove)Program.MainDisplay.CurrentMoveDisplay.Action;
                // A player's move that ties the best score and forms no invalid words is played
                // instead, so their alternative stays on the board.
                if (playerMove.Score == bestActualMove.Score &&
                        playerMove.InvalidWordsString == null)
                {
                    move = playerMove;
                }
            }

            // bestUserMove is passed alongside the move to play, so the session can credit the
            // player's own best.
            DuplicateGameSession.NextMove(bestUserMove, move, Program.MainDisplay.Random);

            if (DuplicateGameSession.CurrentGamePosition.GameOver)
            {
                GameOver();
            }
            else
            {
                Program.MainDisplay.HowToPlayControl.SetEvent(AdviceEvent.NextPressed);
            }
            // This is one past the last history entry, unlike the preview in
            // listBox1_SelectedIndexChanged, which uses Count - 1.
            Program.MainDisplay.showingMoveIndex = Program.MainDisplay.ActualGamePosition.History.Count;
            Program.MainDisplay.UpdateFromGamePosition(Program.MainDisplay.ActualGamePosition);

            // Clears the turn and starts the search for the next position.
            TurnReset();
        }

        /// <summary>
        /// The main session is cast to DuplicateGame; any other session type makes this cast throw.
        /// </summary>
        private DuplicateGame DuplicateGameSession =>
                 (DuplicateGame)Program.MainDisplay.GameSession;

        private void next_Click(object sender, System.EventArgs e)
        {
            NextClick();
        }

        /// <summary>
        /// Update result and display
        /// </summary>
        private void UpdateResultAndDisplay()
        {

            DuplicateGame gameSession;

            // After a reveal the result shown includes the turn just revealed.
            if (gameSessionCalculatedAtReveal != null)
            {
                gameSession = gameSessionCalculatedAtReveal;
            }
            else
            {
                gameSession = DuplicateGameSession;
            }

            currentResult = new Result();

            // The player's total is shown as a percentage of the first position score, so 150
            // against 200 gives 75. When that score is 0, 100 is shown rather than dividing by
            // zero.
            if (gameSession.CurrentGamePosition.Scores(0) > 0)
            {
                currentResult.Score = 100 * gameSession.PlayerScore / gameSession.CurrentGamePosition.Scores(0);
            }
            else
            {
                currentResult.Score = 100;
            }
            currentResult.ScoreString = currentResult.Score.ToString("G7") + "%";

            playerScoreLabel.Text = gameSession.Summary();
            playerScorePercent.Text = currentResult.ScoreString;
        }

        /// <summary>
        /// The game has finished. Display the top scores.
        /// </summary>
        public new void GameOver()
        {
            // The result takes a clone of the session, so the results window sees the game as it
            // ended.
            currentResult.GameSession = (GameSession)Program.MainDisplay.GameSession.Clone();
            ResultsWindow rw = new ResultsWindow(currentResult);
            rw.ShowDialog();
        }

        private ControlResizer _sizer = new ControlResizer();

        private void DuplicateDisplay_SizeChanged(object sender, System.EventArgs e)
        {
        }

        private void DuplicateDisplay_Paint(object sender, PaintEventArgs e)
        {
            // Whenever the sizer rescales, the row height is set to a ninth of the list height, so
            // a 186 pixel list gets 20 pixel rows.
            if (_sizer.Resize(this))
            {
                listBox1.ItemHeight = listBox1.Height / 9;
            }
        }

        /// <summary>
        /// Display the highest scoring move available.
        /// </summary>
        private void hint_Click(object sender, System.EventArgs e)
        {
            // A hint can be taken once per turn, and TurnReset shows the button again.
            hint.Visible = false;
            // As in reveal_Click, the moves are found here while the search still runs.
            if (moveFinderBackgroundWorker.IsBusy)
            {
                moves = new List<GameMove>(Program.MainDisplay.ActualGamePosition.GetValidMoves());
            }
            // -1 marks that no move was seen, since every real score is higher.
            int bestScore = -1;
            foreach (BoardMove move in moves)
            {
                if (move.Score > bestScore)
                {
                    bestScore = move.Score;
                }
            }
            if (bestScore == -1)
            {
                theBest.Text = "No moves available";
            }
            else
            {
                theBest.Text = "Top score is " + bestScore.ToString();
            }
        }

        /// <summary>
        /// Pressing Return in the listbox will cause the next button to be clicked.
        /// </summary>
        private void listBox1_KeyDown(object sender, KeyEventArgs e)
        {
            // Return advances only after a reveal, when Next is enabled.
            if (e.KeyCode == Keys.Return && next.Enabled)
            {
                NextClick();
            }
        }

        /// <summary>
        /// External to UI thread to search for legal moves in the background.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void moveFinderBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread with the position passed by TurnReset, which must be a
            // GamePositionWithoutHistory.
            GamePositionWithoutHistory gamePosition = (GamePositionWithoutHistory)e.Argument;

            List<GameMove> list = new List<GameMove>();
            foreach (GameMove move in gamePosition.GetValidMoves())
            {
                list.Add(move);
            }
            // moves is replaced only once the whole enumeration is done, so it never holds a
            // half-built list.
            moves = list;
        }

        protected override void Dispose(bool disposing)
        {
            // Frees the designer's component container before the base control is disposed.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires their handlers; the owner-draw mode makes
        /// listBox1_DrawItem paint every row.
        /// </summary>
        private void InitializeComponent()
        {
            this.listBox1 = new ListBox();
            this.yourBest = new Label();
            this.theBest = new Label();
            this.playerScoreLabel = new Label();
            this.reveal = new Button();
            this.next = new Button();
            this.yourBestPercent = new Label();
            this.playerScorePercent = new Label();
            this.hint = new Button();
            this.moveFinderBackgroundWorker = new MiscControls.QueuedBackgroundWorker();
            this.SuspendLayout();
            // 
            // listBox1
            // 
            this.listBox1.DrawMode = DrawMode.OwnerDrawFixed;
            this.listBox1.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.listBox1.FormattingEnabled = true;
            this.listBox1.Location = new Point(0, 0);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new Size(308, 186);
            this.listBox1.TabIndex = 0;
            this.listBox1.DrawItem += new DrawItemEventHandler(this.listBox1_DrawItem);
            this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
            this.listBox1.KeyDown += new KeyEventHandler(this.listBox1_KeyDown);
            // 
            // yourBest
            // 
            this.yourBest.AutoSize = true;
            this.yourBest.Font = new Font("Arial", 12.5F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.yourBest.Location = new Point(1, 232);
            this.yourBest.Name = "yourBest";
            this.yourBest.Size = new Size(58, 16);
            this.yourBest.TabIndex = 2;
            this.yourBest.Text = "yourbest";
            // 
            // theBest
            // 
            this.theBest.AutoSize = true;
            this.theBest.Font = new Font("Arial", 12.5F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.theBest.Location = new Point(1, 201);
            this.theBest.Name = "theBest";
            this.theBest.Size = new Size(51, 16);
            this.theBest.TabIndex = 2;
            this.theBest.Text = "thebest";
            // 
            // playerScoreLabel
            // 
            this.playerScoreLabel.AutoSize = true;
            this.playerScoreLabel.Font = new Font("Arial", 12.5F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.playerScoreLabel.Location = new Point(1, 264);
            this.playerScoreLabel.Name = "playerScoreLabel";
            this.playerScoreLabel.Size = new Size(77, 16);
            this.playerScoreLabel.TabIndex = 3;
            this.playerScoreLabel.Text = "playerScore";
            // 
            // reveal
            // 
            this.reveal.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.reveal.Location = new Point(118, 296);
            this.reveal.Name = "reveal";
            this.reveal.Size = new Size(87, 26);
            this.reveal.TabIndex = 2;
            this.reveal.Text = "Show Best";
            this.reveal.UseVisualStyleBackColor = true;
            this.reveal.Click += new System.EventHandler(this.reveal_Click);
            // 
            // next
            // 
            this.next.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.next.Location = new Point(221, 296);
            this.next.Name = "next";
            this.next.Size = new Size(87, 26);
            this.next.TabIndex = 3;
            this.next.Text = "Next Turn";
            this.next.UseVisualStyleBackColor = true;
            this.next.Click += new System.EventHandler(this.next_Click);
            // 
            // yourBestPercent
            // 
            this.yourBestPercent.AutoSize = true;
            this.yourBestPercent.Font = new Font("Arial", 18F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.yourBestPercent.Location = new Point(250, 228);
            this.yourBestPercent.Name = "yourBestPercent";
            this.yourBestPercent.Size = new Size(56, 21);
            this.yourBestPercent.TabIndex = 5;
            this.yourBestPercent.Text = "100%";
            // 
            // playerScorePercent
            // 
            this.playerScorePercent.AutoSize = true;
            this.playerScorePercent.Font = new Font("Arial", 18F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.playerScorePercent.Location = new Point(250, 259);
            this.playerScorePercent.Name = "playerScorePercent";
            this.playerScorePercent.Size = new Size(56, 21);
            this.playerScorePercent.TabIndex = 5;
            this.playerScorePercent.Text = "101%";
            // 
            // hint
            // 
            this.hint.FlatStyle = FlatStyle.Flat;
            this.hint.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.hint.Location = new Point(3, 201);
            this.hint.Name = "hint";
            this.hint.Size = new Size(56, 23);
            this.hint.TabIndex = 1;
            this.hint.Text = "Hint";
            this.hint.UseVisualStyleBackColor = true;
            this.hint.Click += new System.EventHandler(this.hint_Click);
            // 
            // moveFinderBackgroundWorker
            // 
            this.moveFinderBackgroundWorker.DoWork += new DoWorkEventHandler(this.moveFinderBackgroundWorker_DoWork);
            // 
            // DuplicateDisplay
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.hint);
            this.Controls.Add(this.playerScorePercent);
            this.Controls.Add(this.yourBestPercent);
            this.Controls.Add(this.next);
            this.Controls.Add(this.reveal);
            this.Controls.Add(this.playerScoreLabel);
            this.Controls.Add(this.theBest);
            this.Controls.Add(this.yourBest);
            this.Controls.Add(this.listBox1);
            this.Font = new Font("Arial", 13.5F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.Name = "DuplicateDisplay";
            this.Size = new Size(311, 322);
            this.Paint += new PaintEventHandler(this.DuplicateDisplay_Paint);
            this.SizeChanged += new System.EventHandler(this.DuplicateDisplay_SizeChanged);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
