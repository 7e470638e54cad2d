/*
 * Lists candidate moves for the current position and ranks them, optionally by Monte Carlo
 * simulation. Reset clones the position, adds the move just made as a user entry, and starts a
 * background worker that enumerates every valid move; when it finishes, the moves are added if
 * auto-add is on. A second worker repeatedly simulates whichever listed move has the fewest
 * iterations, accumulating equity and score changes on each AvailableMoveInList. Results reach the
 * ListView through Invoke about every 400 ms unless simulation is silent. The ListView and its
 * items are guarded by a Monitor lock on moveList, which is taken re-entrantly by AddValid,
 * SortList and UpdateSimulationList.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.Text;
using System.Drawing;
using System.ComponentModel;

using MiscControls;
using Torbevik.GameLogic;
using Torbevik.GameLogic.AIPlayers;
using Torbevik.GameLogic.DictServices;
using Action = Torbevik.GameLogic.Action;

namespace Torbevik.Display
{
    public partial class AvailableMovesDisplay : GameControl
    {
        #region contained classes
        /// <summary>
        /// Payload handed to simulateBackgroundWorker. It holds a shared reference to the display's
        /// position, which the worker clones before changing anything.
        /// </summary>
        private class SimulateArguments
        {
            public List<AvailableMoveInList> simulating;
            public GamePositionWithoutHistory position;
        }

        /// <summary>
        /// Orders frequency/word pairs by descending count, so the most frequent word comes first.
        /// </summary>
        private class WordFrequencyComparer : IComparer<KeyValuePair<int, string>> 
        {
            #region IComparer<KeyValuePair<int,string>> Members

            public int Compare(KeyValuePair<int, string> x, KeyValuePair<int, string> y)
            {
                return y.Key.CompareTo(x.Key);
            }

            #endregion
        }

        /// <summary>
        /// Default sort (column 0): items whose move has the higher Score come first, read through
        /// the AvailableMoveInList stored in each item's Tag.
        /// </summary>
        private class MoveListComparer : IComparer
        {
            #region IComparer Members

            public int Compare(object x, object y)
            {
                var which = (ListViewItem)x;
                var whichMove = ((AvailableMoveInList)which.Tag).gameMove;
                var other = (ListViewItem)y;
                var otherMove = ((AvailableMoveInList)other.Tag).gameMove;
                return otherMove.Score.CompareTo(whichMove.Score);
            }

            #endregion
        }

        /// <summary>
        /// Sorts on a numeric column by parsing its text, higher values first. Cells that do not
        /// parse, such as the blank cells of moves not yet simulated, go after parsed ones. For
        /// example, "12" sorts before "3.5", and both sort before "".
        /// </summary>
        private class StringToFloatComparer : IComparer
        {
            int column;

            #region IComparer Members

            public int Compare(object x, object y)
            {
                var which = (ListViewItem)x;
                var other = (ListViewItem)y;

                float whichf;
                if (!float.TryParse(which.SubItems[column].Text, out whichf))
                    return 1;
                float otherf;
                if (!float.TryParse(other.SubItems[column].Text, out otherf))
                    return -1;
                return otherf.CompareTo(whichf);
            }

            #endregion

            public StringToFloatComparer(int column)
            {
                this.column = column;
            }
        }
        #endregion

        /// <summary>
        /// Used with Invoke so the worker thread can have UpdateSimulationList run on the UI
        /// thread.
        /// </summary>
        private delegate void UpdateSimulationListDelegate(List<AvailableMoveInList> simulating);
        private ControlResizer resizer = new ControlResizer();

        /// <summary>
        /// Keys are ToStringAndLeave() of each listed move and stop duplicates from being added.
        /// The int value is always 0.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, int> addedToList;
        /// <summary>
        /// Rating bonus for user-added moves. Reset sets it to 0.9, and it shrinks by a factor of
        /// 0.9 after each user add (0.9, then 0.81, 0.729, ...).
        /// </summary>
        private float userSupplement;
        /// <summary>
        /// True after Reset: the worker skips live list updates, and adding a user move restarts
        /// simulation over the whole list. The Simulate command sets it to false.
        /// </summary>
        private bool silentSimulation;
        private GamePositionWithoutHistory position;
        private bool fontSizeLocked = false;
        private bool autoAddValid = true;
        /// <summary>
        /// The last completed enumeration of valid moves, kept so "Add suggestions" can re-add them
        /// without enumerating again.
        /// </summary>
        private List<GameMove> validMovesToAdd;
        /// <summary>
        /// Zero sorts by move score. Any other value is a column index whose text is parsed as a
        /// float.
        /// </summary>
        private int sortColumn = 0;

        public AvailableMovesDisplay()
        {
            // The resizer records sizes only after InitializeComponent has laid the controls out;
            // Resize later works from these recorded values.
            this.InitializeComponent();
            resizer.RecordControlSizesAndPositions(this, 0);
            moveList.ContextMenuStrip.RenderMode = ToolStripRenderMode.Professional;
            moveList.ContextMenuStrip.ShowCheckMargin = true;
            // Merges this control's designer menu into the list's own context menu. The Opening
            // handler then refreshes the enabled and checked states before each showing.
            ObjectEditors.CollectionEditor.MergeContextMenus(moveList.ContextMenuStrip, contextMenuStrip1);
            moveList.ContextMenuStrip.Opening += new CancelEventHandler(contextMenuStrip1_Opening);
        }

        private void simulateBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var lastListUpdate = DateTime.Now;
            SimulateArguments args = (SimulateArguments)e.Argument;
            // Works on a clone, because the bag and the opponent's rack are changed below.
            GamePositionWithoutHistory simulationPosition = (GamePositionWithoutHistory)args.position.Clone();
            var random = new Random();
            // When tiles remain unseen, each of the opponent's tiles that is not already Blank1 or
            // Blank2 goes back into the bag and its slot is set to Tile.Blank2. The simulation
            // then draws the opponent's rack instead of using tiles the mover cannot see.
            if (simulationPosition.Bag.Total > 0)
            {
                var whatWillOpponentDraw = simulationPosition.Rack(1 - simulationPosition.PlayerTurn);
                for (int i = 0; i != Rules.RackSize; i++)
                {
                    var tile = whatWillOpponentDraw.GetTile(i);
                    if (tile != Tile.Blank1 && tile != Tile.Blank2)
                    {
                        simulationPosition.Bag.Add((int)tile);
                        whatWillOpponentDraw.SetTile(Tile.Blank2, i);
                    }
                }
            }
            // Each pass gives work to the move with the fewest iterations (the first one wins
            // ties), so iteration counts stay close together.
            while (!simulateBackgroundWorker.CancellationPending)
            {
                AvailableMoveInList lowestIterationMove = null;
                foreach (var availableMoveInList in args.simulating)
                {
                    if ((lowestIterationMove == null)
                        || (availableMoveInList.iterations < lowestIterationMove.iterations))
                    {
                        lowestIterationMove = availableMoveInList;
                    }
                }
                if (lowestIterationMove != null)
                {
                    SimulateMoveInList(simulationPosition, random, lowestIterationMove, simulateBackgroundWorker);
                }
                if (!silentSimulation)
                {
                    // lastListUpdate starts at now, so the first update is immediate; after that,
                    // updates happen at most once per 400 ms.
                    if (DateTime.Now.CompareTo(lastListUpdate) >= 0)
                    {
                        var objects = new object[] { args.simulating };
                        // Invoke blocks until the UI thread has run UpdateSimulationList.
                        this.Invoke(new UpdateSimulationListDelegate(UpdateSimulationList), objects);
                        lastListUpdate = DateTime.Now + new TimeSpan(0, 0, 0, 0, 400);
                    }
                }
            }
            if (simulateBackgroundWorker.CancellationPending)
                e.Cancel = true;
        }

        /// <summary>
        /// One call is one batch. It repeatedly draws a rack for the opponent of the move's player,
        /// using the same seed each time and an offset that grows by RackSize, and simulates the
        /// move after each draw. It is a do-while, so it runs at least once. For example, with 20
        /// tiles in the bag and RackSize 7, drawn takes the values 0, 7 and 14, giving 3
        /// iterations. Cancellation is checked only after a whole iteration.
        /// </summary>
        private static void SimulateMoveInList(GamePositionWithoutHistory simulationPosition, Random random, AvailableMoveInList availableMoveInList,
            BackgroundWorker backgroundWorker)
        {
            int drawn = 0;
            int seed = random.Next();
            do
            {
                // Each iteration starts from a fresh clone, because both the draw and Simulate
                // change the position they are given.
                var newGamePosition = (GamePositionWithoutHistory)simulationPosition.Clone();
                var draw = newGamePosition.RandomDraw(1 - availableMoveInList.gameMove.PlayerNumber, new Random(seed), drawn);
                newGamePosition.ExecuteAction(draw);
                int playerScoreChange;
                int opponentScoreChange;
                availableMoveInList.totalEquity += AvailableMovesDisplay.Simulate(random, newGamePosition, availableMoveInList.gameMove, 2, out playerScoreChange, out opponentScoreChange);
                availableMoveInList.totalPlayerScoreChange += playerScoreChange;
                availableMoveInList.totalOpponentScoreChange += opponentScoreChange;
                availableMoveInList.iterations++;
                drawn += Rules.RackSize;
                if (backgroundWorker.CancellationPending)
                    break;
            } while (drawn < simulationPosition.Bag.Total);
        }

        /// <summary>
        /// Mutates simulationPosition, so callers pass a clone. ply counts full rounds: ply 2 plays up to 4
        /// more moves, and both sides pick with MaximumScorePlayer. It returns the change in the
        /// mover's score lead. For example, a lead of 100-90 (10) that ends at 150-120 (30) returns
        /// 20.
        /// </summary>
        private static int Simulate(Random random, GamePositionWithoutHistory simulationPosition, Action simulateAction, int ply,
            out int playerScoreChange, out int opponentScoreChange)
        {
            // Captured before the move is executed, so opponentScoreChange also counts any change
            // caused by the move's own execution.
            var dictionary = Program.MainDisplay.GameSession.CurrentGamePosition.RuleSettings.Dictionary;
            int opponentInitialScore = simulationPosition.Scores(1 - simulateAction.PlayerNumber);
            int scoreDifferential = (simulationPosition.Scores(simulateAction.PlayerNumber) - opponentInitialScore);
            simulationPosition.ExecuteAction(simulateAction);
            TwoPlayerGame.ExecuteNextMoves(random, simulationPosition);
            // Taken after the candidate move and the ExecuteNextMoves that follows it.
            // playerScoreChange therefore counts only the follow-up rounds, not the move itself.
            // For example, 100 before, 130 after the move and 160 at the end gives 30.
            int initialPlayerScore = simulationPosition.Scores(simulateAction.PlayerNumber);
            var winningStrategy = new MaximumScorePlayer();
            for (int i = 0; i < ply * 2; i++)
            {
                if (simulationPosition.GameOver)
                    break;
                var gameMoves = new List<GameMove>();
                foreach (GameMove gameMove in simulationPosition.GetValidMoves())
                    gameMoves.Add(gameMove);
                var selectedMove = winningStrategy.SelectMove(simulationPosition, gameMoves);
                simulationPosition.ExecuteAction(selectedMove);
                TwoPlayerGame.ExecuteNextMoves(random, simulationPosition);
            }
            int finalPlayerScore = simulationPosition.Scores(simulateAction.PlayerNumber);
            int finalOpponentScore = simulationPosition.Scores(1 - simulateAction.PlayerNumber);
            playerScoreChange = (finalPlayerScore - initialPlayerScore);
            opponentScoreChange = finalOpponentScore - opponentInitialScore;
            return (simulationPosition.Scores(simulateAction.PlayerNumber) - simulationPosition.Scores(1 - simulateAction.PlayerNumber) - scoreDifferential);
        }

        private void UpdateSimulationList(List<AvailableMoveInList> simulating)
        {
            // When the UI thread already holds the list, for example during AddValid, this update
            // is skipped and the next one is about 400 ms later.
            if (!Monitor.TryEnter(moveList))
                return;
            AccessMoveList();
            foreach (var move in simulating)
            {
                UpdateListViewItem(move);
            }
            // Resizing to content after the texts change keeps the new averages fully visible.
            ListViewColumns.AdjustToFit(moveList, ListViewColumns.SizeMode.ColumnContent);
            ReleaseMoveList();
            // The TryEnter above holds the lock once more.
            Monitor.Exit(moveList);
        }

        /// <summary>
        /// Shows per-iteration averages in columns 1 to 4. Until the first iteration the cells stay
        /// blank, which also avoids dividing by zero. For example, totalEquity 10 over 3 iterations
        /// shows "3.33".
        /// </summary>
        private static void UpdateListViewItem(AvailableMoveInList availableMoveInList)
        {
            if (availableMoveInList.iterations > 0)
            {
                availableMoveInList.listViewItem.SubItems[1].Text = ((float)availableMoveInList.totalEquity / availableMoveInList.iterations).ToString("0.##");
                availableMoveInList.listViewItem.SubItems[2].Text = availableMoveInList.iterations.ToString();
                availableMoveInList.listViewItem.SubItems[3].Text = ((float)availableMoveInList.totalPlayerScoreChange / availableMoveInList.iterations).ToString("0.##");
                availableMoveInList.listViewItem.SubItems[4].Text = ((float)availableMoveInList.totalOpponentScoreChange / availableMoveInList.iterations).ToString("0.##");
            }
        }

        /// <summary>
        /// Returns the top numberToPlay entries by count, joined with spaces. Each entry is written
        /// by KeyValuePair's ToString, so {"CAT":3, "DOG":5} with numberToPlay 1 gives "[5, DOG]".
        /// An empty dictionary gives an empty string.
        /// </summary>
        private static string GetWordsPlayedString(int numberToPlay, Dictionary<string, int> list)
        {
            var wordsPlayedSB = new StringBuilder();
            var wordsByFrequency = new KeyValuePair<int, string>[list.Count];
            int i = 0;
            foreach (var pair in list)
            {
                wordsByFrequency[i] = new KeyValuePair<int, string>(pair.Value, pair.Key);
                i++;
            }
            Array.Sort(wordsByFrequency, new AvailableMovesDisplay.WordFrequencyComparer());
            int shownCount = Math.Min(numberToPlay, wordsByFrequency.Length);
            for (int j = 0; j < shownCount; j++)
            {
                if (j != 0)
                    wordsPlayedSB.Append(" ");
                wordsPlayedSB.Append(wordsByFrequency[j]);
            }
            return wordsPlayedSB.ToString();
        }

        /// <summary>
        /// Adds one ListView row whose Tag is the AvailableMoveInList, so comparers and handlers
        /// can get back to the move. A move already in addedToList is ignored. User-added moves are
        /// shown in red, get the decaying bonus, and cause a re-sort; bulk suggestions are sorted
        /// once by AddValid instead.
        /// </summary>
        private void AddMoveToList(GameMove gameMove, bool userAdded)
        {
            if (addedToList.ContainsKey(gameMove.ToStringAndLeave()))
                return;
            var availableMoveInList = new AvailableMoveInList();
            availableMoveInList.positionRating = gameMove.Score;
            availableMoveInList.gameMove = gameMove;
            availableMoveInList.userAdded = userAdded;
            if (userAdded)
            {
                availableMoveInList.positionRating += this.userSupplement;
                this.userSupplement *= 0.9f;
            }
            string[] columnTexts = new string[5]
            {
              availableMoveInList.ToString(),
              "",
              "",
              "",
              ""
            };
            availableMoveInList.listViewItem = new ListViewItem(columnTexts);
            if (userAdded)
                availableMoveInList.listViewItem.ForeColor = Color.Red;
            availableMoveInList.listViewItem.Tag = availableMoveInList;
            AvailableMovesDisplay.UpdateListViewItem(availableMoveInList);
            this.moveList.Items.Add(availableMoveInList.listViewItem);
            this.addedToList.Add(availableMoveInList.gameMove.ToStringAndLeave(), 0);
            if (userAdded)
                this.SortList();
            if (!silentSimulation)
                return;
            // While simulation is silent, adding a user move cancels the running batch and starts
            // it again over every listed item, so the new move gets iterations too.
            if (userAdded)
            {
                this.simulateBackgroundWorker.CancelAsync();
                var list = new List<AvailableMoveInList>();
                foreach (ListViewItem item in moveList.Items)
                    list.Add((AvailableMoveInList)item.Tag);
                var simulateArguments = new SimulateArguments();
                simulateArguments.simulating = list;
                simulateArguments.position = this.position;
                this.simulateBackgroundWorker.RunWorkerAsync(simulateArguments);
            }
        }

        /// <summary>
        /// Replacing the sorter and calling Sort re-orders the items under the lock, so no
        /// simulation update runs during the sort.
        /// </summary>
        private void SortList()
        {
            this.AccessMoveList();
            if (sortColumn == 0)
            {
                moveList.ListViewItemSorter = new MoveListComparer();
            }
            else
            {
                    moveList.ListViewItemSorter = new StringToFloatComparer(sortColumn);
            }
            moveList.Sorting = SortOrder.Descending;
            moveList.Sort();
            this.ReleaseMoveList();
        }

        /// <summary>
        /// Monitor is re-entrant, so nested calls from the same thread, such as AddValid calling
        /// SortList, only need matching Exit calls.
        /// </summary>
        private void AccessMoveList()
        {
            Monitor.Enter(moveList);
        }

        private void ReleaseMoveList()
        {
            Monitor.Exit(moveList);
        }

        /// <summary>
        /// Only a single selection previews a move. The main display cancels any move being built,
        /// places this one on the board and recalculates it.
        /// </summary>
        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (moveList.SelectedItems.Count == 1)
            {
                GameMove move = ((AvailableMoveInList)moveList.SelectedItems[0].Tag).gameMove;
                Program.MainDisplay.CancelMove();
                Program.MainDisplay.ApplyMoveToBoard(move);
                Program.MainDisplay.CurrentMoveDisplay.Action = move;
                Program.MainDisplay.CurrentMoveDisplay.CalculatePlay();
            }
        }

        /// <summary>
        /// Stops both workers, then lists the new position. midGame turns off auto-adding, so
        /// mid-game only user moves appear until suggestions are added by hand. The position is
        /// cloned, so later changes made by the caller do not reach the simulation.
        /// </summary>
        public void Reset(GameMove madeMove, GamePositionWithoutHistory positionIn, bool midGame)
        {
            if (simulateBackgroundWorker != null)
                simulateBackgroundWorker.CancelAsync();
            autoAddValid = !midGame;
            this.moveList.Items.Clear();
            this.addedToList = new System.Collections.Generic.Dictionary<string, int>();
            this.userSupplement = 0.9f;
            this.sortColumn = 0;
            this.position = (GamePositionWithoutHistory)positionIn.Clone();
            // At this point silentSimulation still holds its previous value, so whether this add
            // restarts simulation depends on the earlier state.
            if (madeMove != null)
                AddMoveToList(madeMove, true);
            this.silentSimulation = true;
            if (availableMovesBackgroundWorker.IsBusy)
                availableMovesBackgroundWorker.CancelAsync();
            availableMovesBackgroundWorker.RunWorkerAsync();
        }

        private void AvailableMovesDisplay_Resize(object sender, EventArgs e)
        {
            if (fontSizeLocked)
                return;
            // With the font size locked, both the controls' resizing and the column fitting are
            // skipped.
            resizer.Resize(this);
            ListViewColumns.AdjustToFit(moveList, ListViewColumns.SizeMode.FillWidth);
        }

        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            stopSimulatingToolStripMenuItem.Enabled = ((simulateBackgroundWorker != null) 
                && simulateBackgroundWorker.IsBusy);
            lockFontSizeToolStripMenuItem.Checked = fontSizeLocked;
            autoAddValidToolStripMenuItem.Checked = autoAddValid;
            // Manual adding is only offered while automatic adding is off.
            addvalidToolStripMenuItem.Enabled = !autoAddValid;
            removeSuggestionsToolStripMenuItem.Enabled = AnyNonUser();
        }

        public bool FontSizeLocked
        {
            get
            {
                return fontSizeLocked;
            }
            set
            {
                fontSizeLocked = value;
            }
        }

        private void lockFontSizeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            fontSizeLocked = !fontSizeLocked;
        }

        private void stopSimulatingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.simulateBackgroundWorker.CancelAsync();
        }

        /// <summary>
        /// Cancels the current batch and simulates only the selected moves, or every listed move
        /// when nothing is selected. Turning off silent mode shows live progress.
        /// </summary>
        private void simulateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.silentSimulation = false;
            this.simulateBackgroundWorker.CancelAsync();
            List<AvailableMoveInList> list = new List<AvailableMoveInList>();
            if (moveList.SelectedItems.Count > 0)
            {
                foreach (ListViewItem selectedItem in moveList.SelectedItems)
                    list.Add((AvailableMoveInList)selectedItem.Tag);
            }
            else
            {
                foreach (ListViewItem item in moveList.Items)
                    list.Add((AvailableMoveInList)item.Tag);
            }
            SimulateArguments simulateArguments = new SimulateArguments();
            simulateArguments.simulating = list;
            simulateArguments.position = this.position;
            this.simulateBackgroundWorker.RunWorkerAsync(simulateArguments);
        }

        /// <summary>
        /// Enumerates on a worker thread and checks for cancellation after each move, so a Reset
        /// during a long enumeration stops it early.
        /// </summary>
        private void availableMovesBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var moves = new List<GameMove>();
            foreach (var move in position.GetValidMoves())
            {
                moves.Add(move);
                if (availableMovesBackgroundWorker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
            }
            e.Result = moves;
        }

        /// <summary>
        /// A cancelled run leaves validMovesToAdd as it was, so "Add suggestions" can still use the
        /// earlier result.
        /// </summary>
        private void availableMovesBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (!e.Cancelled)
            {
                validMovesToAdd = (List<GameMove>)e.Result;
                if (autoAddValid)
                    AddValid(validMovesToAdd);
            }
        }

        /// <summary>
        /// With the sorter cleared during the bulk insert, the ListView does not sort while items
        /// are added. After the adds it re-sorts once by score, and BeginUpdate/EndUpdate keep the
        /// list from redrawing during the batch.
        /// </summary>
        private void AddValid(List<GameMove> moves)
        {
            AccessMoveList();
            moveList.BeginUpdate();
            moveList.ListViewItemSorter = null;
            foreach (BoardMove move in moves)
                AddMoveToList(move, false);
            sortColumn = 0;
            SortList();
            ListViewColumns.AdjustToFit(moveList, ListViewColumns.SizeMode.ColumnContent);
            moveList.EndUpdate();
            ReleaseMoveList();
        }

        private void autoAddValidToolStripMenuItem_Click(object sender, EventArgs e)
        {
            autoAddValid = ! autoAddValid;
        }

        /// <summary>
        /// Replaces the earlier suggestions with the cached valid moves. Moves the user added stay.
        /// </summary>
        private void addvalidToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (validMovesToAdd != null)
            {
                RemoveNonUser();
                AddValid(validMovesToAdd);
            }
        }

        /// <summary>
        /// Collects the rows first and removes them afterwards, because a collection cannot be
        /// changed while it is being enumerated. Rows marked userAdded are kept.
        /// </summary>
        private void RemoveNonUser()
        {
            List<ListViewItem> remove = new List<ListViewItem>();
            foreach (ListViewItem item in moveList.Items)
            {
                AvailableMoveInList availableMoveInList = (AvailableMoveInList)item.Tag;
                if (!availableMoveInList.userAdded)
                {
                    this.addedToList.Remove(availableMoveInList.ToString());
                    remove.Add(item);
                }
            }
            moveList.BeginUpdate();
            foreach (ListViewItem removeItem in remove)
                moveList.Items.Remove(removeItem);
            moveList.EndUpdate();
        }

        private void removeSuggestionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RemoveNonUser();
        }

        private bool AnyNonUser()
        {
            foreach (ListViewItem item in moveList.Items)
            {
                AvailableMoveInList availableMoveInList = (AvailableMoveInList)item.Tag;
                if (!availableMoveInList.userAdded)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// A board move that reports invalid words is refused. Other actions are added as user
        /// moves, with the same duplicate check and bonus as any other user add.
        /// </summary>
        private void addcurrentPlayToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var move = (GameMove)Program.MainDisplay.CurrentMoveDisplay.Action;

            var boardMove = move as BoardMove;
            if ((boardMove != null) && (!String.IsNullOrEmpty(boardMove.InvalidWordsString)))
                return;
            if (move != null)
            {
                AddMoveToList(move, true);
                ListViewColumns.AdjustToFit(moveList, ListViewColumns.SizeMode.ColumnContent);
            }
        }

        /// <summary>
        /// Clicking a header sorts by that column. Column 0 uses the move score; the others parse
        /// the displayed numbers.
        /// </summary>
        private void moveList_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            sortColumn = e.Column;
            SortList();
        }
    }
}
