/*
 * Runs the main window of a board-and-tile game in one of three modes (duplicate challenge, a
 * two-player game against an AI, or recreating a game), or with no game at all. A GameSession
 * holds the actual position. The window shows a second position, rebuilt by replaying the
 * session's history up to showingMoveIndex, so the user can browse earlier moves while the actual
 * game stays where it is. Menu handlers create, load or save sessions, then call
 * InitialiseDisplayForGame to set the tab pages for the mode. Every redraw goes through
 * UpdateFromGamePosition, which also saves progress and starts a background AI search when the AI
 * is to move. The search result returns through TwoPlayerNext, just as a user's submit does.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using PersistentObjects;
using Torbevik.GameLogic;
using MiscControls;
using Torbevik;
using Torbevik.GameLogic.AIPlayers;
using ObjectEditors;
using Torbevik.Display.Special;
using Action = Torbevik.GameLogic.Action;

namespace Torbevik.Display
{
    public partial class MainDisplay : System.Windows.Forms.Form
    {
        /// <summary>
        /// Current session. The constructor loads it from GameSession.Filename(), and
        /// PreserveProgress writes a modified game back to that same file.
        /// </summary>
        private GameSession gameSession;
        /// <summary>
        /// Exposes the generator this window uses for choosing the first player, for duplicate
        /// games and for ExecuteNextMoves.
        /// </summary>
        public System.Random Random
        {
            get
            {
                return random;
            }
        }
        public GameSession GameSession { get { return gameSession; } 
            set { gameSession = value; } }

        /// <summary>
        /// Index into the actual history of the action being shown. Actions before it are replayed;
        /// the action itself is laid on the board when it is a board move, or executed otherwise. A
        /// value of History.Count or more shows the position after every action, and -1 shows the
        /// start.
        /// </summary>
        public int showingMoveIndex;
        /// <summary>
        /// Replaces the session with a new one of the given type. Any type other than the three
        /// handled gives a NullGameSession, which is how the constructor starts when there is no
        /// saved game.
        /// </summary>
        public void NewGame(Type type)
        {
            RuleSettings rules = Torbevik.Program.Settings.RuleSettings;
            if (type == typeof(RecreateGameSession))
            {
                gameSession = new RecreateGameSession(rules);
            }
            else if (type == typeof(DuplicateGame))
                {
                // The duplicate game gets a copy of the rules with its own challenge mode, so the
                // shared settings keep theirs.
                RuleSettings myRules = (RuleSettings)rules.Clone();
                    myRules.ChallengeMode = ChallengeMode.LongPassingUnnecessary;
                    gameSession = new DuplicateGame(myRules,Random);
                }
                else if (type == typeof(TwoPlayerGame))
                    {
                    // For a game against the computer, the user picks the AI and the rules in a
                    // modal editor. The AI selection starts at None and the rules start as a copy
                    // of the settings. The dialog's result isn't read, so closing it still starts
                    // a game with whatever the editor holds.
                    SettingsAndPlayer settings = new SettingsAndPlayer();
                        settings.aiPlayerSelection = AIPlayerSelection.None;
                        settings.rules = (RuleSettings)rules.Clone();
                        ObjectEditorForm editor = new ObjectEditorForm(settings,"Select settings");
                        editor.ShowDialog();
                        // random.Next(2) gives 0 or 1, so either seat may start.
                        TwoPlayerGame tpGame = new TwoPlayerGame(settings.rules,random.Next(2));//randomly first
                        TwoPlayerGame.ExecuteNextMoves(random,tpGame.CurrentGamePosition);
                        AIPlayer ai = AIPlayerFactory.NewAIPlayer(settings.aiPlayerSelection);
                        // The AI always takes seat 1, whichever seat starts.
                        tpGame.SetAIPlayer(1,ai);
                        gameSession = tpGame;
                    }
                    else
                        gameSession = new NullGameSession();
        // Points the index at the last action; InitialiseDisplayForGame then selects one past it.
        // With no position, the index keeps its old value.
        if(ActualGamePosition!=null)
        showingMoveIndex = ActualGamePosition.History.Count-1;
        // Selecting 0 first makes the later selection of showingMoveIndex + 1 a change, so
        // SelectedMoveChanged fires and shows the game. The exception is when that target is
        // itself 0.
        vsHistoryDisplay1.SelectedMove = 0;
        InitialiseDisplayForGame();
        // InitialiseDisplayForGame hides the advice panel in every mode, so it is shown again here
        // only for a new duplicate game.
        if (type == typeof(DuplicateGame))
            HowToPlayControl.Visible = true;
        }

        /// <summary>
        /// Scales controls on every resize, starting from the designed sizes and positions that are
        /// recorded once in the constructor.
        /// </summary>
        private ControlResizer resizer = new ControlResizer();
        protected System.Random random = new System.Random();

        /// <summary>
        /// Clears the flag first so the start-up prompt is offered only once. The selector is
        /// modal, with this window as its owner.
        /// </summary>
        private void ShowBigSelector()
        {
            showBigSelector = false;
            BigSelector selector = new BigSelector();
            selector.ShowDialog(this);
        }

        public MainDisplay()
        {
            // Set before anything else, because this class reaches back through
            // Program.MainDisplay itself, for example in InitialiseDisplayForGame and
            // TwoPlayerNext.
            Program.MainDisplay = this;
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            resizer.RecordControlSizesAndPositions(this,22);
            // Only direct children of the form are visited, so grid displays placed inside tab
            // pages are not reached by this loop.
            foreach(Control control in Controls)
            {
                var display = control as GridDisplay;
                if (display != null)
                    display.VisualSettings = Torbevik.Program.Settings.GridVisualSettings;
            }

            // The development menu is built by the designer and taken off the strip unless the
            // setting enables it. settingsToolStripMenuItem_Click can put it back.
            if (!Torbevik.Program.Settings.DevelopmentFeatures
                && menuStrip1.Items.Contains(developmentToolStripMenuItem))
                menuStrip1.Items.Remove(developmentToolStripMenuItem);


            gameSession = null;

            // A missing save file is the normal first run and stays silent. Any other failure is
            // reported and leaves the session null, so a blank game starts.
            try
            {
                gameSession = (GameSession)Persistent.Load(Torbevik.GameLogic.GameSession.Filename());
            }
            catch (Exception exc)
            {
                if (!(exc is System.IO.FileNotFoundException))
                    MessageBox.Show(exc.Message, "Could not restore state");
            }

            if (gameSession == null)
                NewGame(typeof(NullGameSession));
            else
            {
                // A restored session skips NewGame and is shown at the end of its history.
                InitialiseDisplayForNewGame();
            }

        }

        /// <summary>
        /// Shows a session that was assigned directly (restored at start or loaded from a file) at
        /// the end of its history. Example with 5 actions: the index becomes 4 and
        /// InitialiseDisplayForGame selects 5. The index then ends at 5, either through
        /// SelectedMoveChanged or through the check below, and all five actions are replayed.
        /// </summary>
        public void InitialiseDisplayForNewGame()
        {
            if (ActualGamePosition != null)
                showingMoveIndex = ActualGamePosition.History.Count - 1;
            InitialiseDisplayForGame();
            // SelectedMoveChanged shows the game but fires only on a change, so a game opened at
            // the index that the game before was shown at is shown here instead.
            if (ActualGamePosition != null && showingMoveIndex != vsHistoryDisplay1.SelectedMove)
            {
                showingMoveIndex = vsHistoryDisplay1.SelectedMove;
                UpdateFromGamePosition(ActualGamePosition);
            }
        }

        /// <summary>
        /// Sets the title, background, racks and tab pages for the session's mode, matched by exact
        /// type, so a subclass of a mode falls through to the last branch. Each page is added only
        /// when its state is Invisible and removed only when it is not, so the method can be called
        /// repeatedly, as SettingsChanged does on every edit.
        /// </summary>
        public void InitialiseDisplayForGame()
        {
            GameSession session = GameSession;
            DuplicateDisplay.LeaveRevealedTurn();
            if (session.GetType() == typeof(RecreateGameSession))
            {
                rackDisplay2.Visible = true;
                exchangeDisplay1.Visible = true;
                Text = "TORBEVIK : Recreate mode";
                tabControl.Visible = true;
                if (tabControl.GetPageState(duplicatePage) != PageState.Invisible)
                    tabControl.Remove(duplicatePage);
                if (tabControl.GetPageState(historyPage) != PageState.Invisible)
                    tabControl.Remove(historyPage);
                if (tabControl.GetPageState(unseenTilesPage) != PageState.Invisible)
                    tabControl.Remove(unseenTilesPage);
                if (tabControl.GetPageState(validMovesPage) != PageState.Invisible)
                    tabControl.Remove(validMovesPage);
                if (tabControl.GetPageState(vsHistoryPage) == PageState.Invisible)
                    tabControl.Add(vsHistoryPage);
                if (tabControl.GetPageState(bagPage) == PageState.Invisible)
                    tabControl.Add(bagPage);
                vsHistoryDisplay1.Populate(GameSession, ActualGamePosition.History);
                HowToPlayControl.Visible = false;
                BackColor = Torbevik.Program.Settings.RecreateGameBackground;
                gameBrowseControlSet1.Visible = true;
            }
            else if (session.GetType() == typeof(DuplicateGame))
            {
                Text = "TORBEVIK : Duplicate challenge mode";
                tabControl.Visible = true;
                // Duplicate mode shows one rack only; the second rack and the exchange area are
                // hidden.
                rackDisplay2.Visible = false;
                exchangeDisplay1.Visible = false;
                if (tabControl.GetPageState(validMovesPage) != PageState.Invisible)
                    tabControl.Remove(validMovesPage);
                if (tabControl.GetPageState(duplicatePage) == PageState.Invisible)
                    tabControl.Add(duplicatePage);
                if (tabControl.GetPageState(historyPage) == PageState.Invisible)
                    tabControl.Add(historyPage);
                if (tabControl.GetPageState(unseenTilesPage) != PageState.Invisible)
                    tabControl.Remove(unseenTilesPage);
                if (tabControl.GetPageState(vsHistoryPage) != PageState.Invisible)
                    tabControl.Remove(vsHistoryPage);
                if (tabControl.GetPageState(bagPage) != PageState.Invisible)
                    tabControl.Remove(bagPage);
                tabControl.SelectedIndex = 0;
                // The duplicate panel is reset each time this layout is applied, including on
                // settings changes.
                DuplicateDisplay.Reset();
                HowToPlayControl.Visible = false;
                BackColor = Torbevik.Program.Settings.DuplicateGameBackground;
                gameBrowseControlSet1.Visible = false;
            }
            else if (session.GetType() == typeof(TwoPlayerGame))
            {
                Text = "TORBEVIK : Game mode";
                tabControl.Visible = true;
                rackDisplay2.Visible = true;
                exchangeDisplay1.Visible = true;
                if (tabControl.GetPageState(duplicatePage) != PageState.Invisible)
                    tabControl.Remove(duplicatePage);
                if (tabControl.GetPageState(bagPage) != PageState.Invisible)
                    tabControl.Remove(bagPage);
                if (tabControl.GetPageState(vsHistoryPage) == PageState.Invisible)
                    tabControl.Add(vsHistoryPage);
                if (tabControl.GetPageState(unseenTilesPage) == PageState.Invisible)
                    tabControl.Add(unseenTilesPage);
                if (tabControl.GetPageState(historyPage) != PageState.Invisible)
                    tabControl.Remove(historyPage);
                HowToPlayControl.Visible = false;
                BackColor = Torbevik.Program.Settings.TwoPlayerGameBackground;
                gameBrowseControlSet1.Visible = true;
                // The valid-moves page follows ValidMovesShown: it appears after the game ends, or
                // always if the setting asks for it.
                if (ValidMovesShown)
                {
                    if (tabControl.GetPageState(validMovesPage) == PageState.Invisible)
                        tabControl.Add(validMovesPage);
                }
                else if (tabControl.GetPageState(validMovesPage) != PageState.Invisible)
                    tabControl.Remove(validMovesPage);
                // Repopulated only while the game history page is present and a position exists.
                if (tabControl.GetPageState(vsHistoryPage) != PageState.Invisible
                    && ActualGamePosition != null)
                    vsHistoryDisplay1.Populate(Torbevik.Program.MainDisplay.GameSession, ActualGamePosition.History);
            }
            else
            {
                HowToPlayControl.Visible = false;
                // With no game, only the game history page remains, and there is nothing to
                // browse.
                tabControl.Clear();
                tabControl.Add(vsHistoryPage);
                gameBrowseControlSet1.Visible = false;
            }
            // Selecting one past showingMoveIndex drives SelectedMoveChanged, which stores the
            // selection back into showingMoveIndex and redraws. So whenever the selection changes,
            // the index ends one higher than it was before this call.
            vsHistoryDisplay1.CanChangeSelection = true;
            vsHistoryDisplay1.SelectedMove = showingMoveIndex + 1;
        }

        #region Operation

        private void randomDraw_Click(object sender, System.EventArgs e)
        {
            // Draws for the player to move in the displayed position, which may differ from the
            // actual game's turn while browsing.
            BagDisplay.RandomDraw(DisplayGamePosition.PlayerTurn);
        }

        /// <summary>
        /// Player 0 owns the first pair of buttons; any other number, not only 1, gets the second
        /// pair.
        /// </summary>
        public void SetRackExtraButtonsVisible(int playerNumber, bool visible)
        {
            if (playerNumber == 0)
            {
                shuffleButton1.Visible = visible;
                sortButton1.Visible = visible;
            }
            else
            {
                shuffleButton2.Visible = visible;
                sortButton2.Visible = visible;
            }
        }

        private void shuffleButton1_Click(object sender, System.EventArgs e)
        {
            rackDisplay1.Shuffle();
        }

        private void sortButton1_Click(object sender, System.EventArgs e)
        {
            rackDisplay1.Sort();
        }

        private void shuffleButton2_Click(object sender, System.EventArgs e)
        {
            rackDisplay2.Shuffle();
        }

        private void sortButton2_Click(object sender, System.EventArgs e)
        {
            rackDisplay2.Sort();
        }

        /// <summary>
        /// Each change made in the editor calls SettingsChanged while the dialog is still open. The
        /// development menu is synced only once the dialog closes.
        /// </summary>
        private void settingsToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            ObjectEditors.ObjectEditorForm form = new ObjectEditors.ObjectEditorForm(Torbevik.Program.Settings, "Edit Settings");
            form.TargetContentsChanged += new EventHandler(SettingsChanged);
            form.ShowDialog();
            if (Torbevik.Program.Settings.DevelopmentFeatures
                && !menuStrip1.Items.Contains(developmentToolStripMenuItem))
                menuStrip1.Items.Add(developmentToolStripMenuItem);
            if (!Torbevik.Program.Settings.DevelopmentFeatures
                && menuStrip1.Items.Contains(developmentToolStripMenuItem))
                menuStrip1.Items.Remove(developmentToolStripMenuItem);
        }

        private void SettingsChanged(object sender, EventArgs e)
        {
            // Mono disables this window, racks included, while the dialog is open, and UserPlayer
            // tells the user's seat by the enabled rack, so the window is enabled for the update.
            bool enabled = Enabled;
            Enabled = true;
            InitialiseDisplayForGame();
            if (GameSession.CurrentGamePosition != null)
                UpdateFromGamePosition(GameSession.CurrentGamePosition);
            Refresh();
            Enabled = enabled;
            // Settings are written to disk after each edit, not only when the dialog closes.
            Torbevik.Program.Settings.Save(ProgramSettings.Filename());
        }

        private void duplicateChallengeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            NewGame(typeof(DuplicateGame));
        }

        private void gameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            NewGame(typeof(TwoPlayerGame));
        }

        private void recreateGameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            NewGame(typeof(RecreateGameSession));
        }


        #endregion

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void adviceWindowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            HowToPlayControl.Visible = !HowToPlayControl.Visible;
        }

        private void menuStrip1_MenuActivate(object sender, EventArgs e)
        {
            adviceWindowToolStripMenuItem.Checked = HowToPlayControl.Visible;
            // The advice item can be used only in duplicate mode, though its check mark follows
            // the panel in every mode.
            adviceWindowToolStripMenuItem.Enabled = GameSession.GetType() == typeof(DuplicateGame);
        }

        private void bagDisplay1_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Saves the actual session, not the position being browsed. Cancelling the dialog saves
        /// nothing.
        /// </summary>
        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog savedia = new SaveFileDialog();
            savedia.Filter = "Torbevik games  (*.qgm)|*.qgm";
            savedia.AddExtension = true;
            savedia.DefaultExt = "qgm";
            if (savedia.ShowDialog() == DialogResult.OK)
                GameSession.Save(savedia.FileName);
        }

        private void loadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog opendia = new OpenFileDialog();
            opendia.Filter = "Torbevik games (*.qgm)|*.qgm";
            opendia.DefaultExt = "qgm";
            if (opendia.ShowDialog() == DialogResult.OK)
            {
                // A failed load, or a file that isn't a GameSession, throws before the field is
                // set, so the current game stays. The message box reports either case.
                try
                {
                    gameSession = (GameSession)Persistent.Load(opendia.FileName);
                    InitialiseDisplayForNewGame();
                }
                catch (Exception exc)
                {
                    MessageBox.Show(exc.Message, "The file could not be loaded");
                }
            }
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            About f = new About();
            f.ShowDialog();
        }

        private void resultsHistoryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Passing null opens the results window without adding a new result.
            ResultsWindow results = new ResultsWindow(null);
            results.ShowDialog();
        }

        private void MainDisplay_SizeChanged(object sender, EventArgs e)
        {
            // Each size change rescales every control from the sizes recorded in the constructor.
            resizer.Resize(this);
        }

        public void PreserveProgress()
        {
            // Prefers the game the duplicate panel hands back, and falls back to the session when
            // that is null or throws; any exception there is swallowed. Nothing is written unless
            // the chosen game reports Modified. This runs on close and from every
            // UpdateFromGamePosition, so the save file follows each shown change.
            GameSession gs = null;
            try
            {
                gs = DuplicateDisplay.GameToSave();
            }
            catch (Exception)
            {
            }
            if (gs == null)
                gs = GameSession;


            if (gs.Modified)
                gs.Save(GameSession.Filename());
        }

        private void MainDisplay_FormClosed(object sender, FormClosedEventArgs e)
        {
            PreserveProgress();
        }

        private void resetDefaultsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Forgets the saved window size and position, then centres the window.
            formSaver1.Reset();
            CenterToScreen();
        }

        /// <summary>
        /// Starts true and is cleared by ShowBigSelector, so the prompt can only appear on the
        /// first Shown.
        /// </summary>
        private bool showBigSelector = true;
        private void MainDisplay_Shown(object sender, EventArgs e)
        {
            if (showBigSelector && Torbevik.Program.Settings.ShowGamePromptAtStart)
                ShowBigSelector();
        }

        public HowToPlayControl HowToPlayControl
        {
            get { return howToPlayControl1; }
        }

        private void gifGrabberToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GifGrabberForm form = new GifGrabberForm();
            form.ShowDialog();
        }

        private void boardScriptToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Scripts the actual game's board, not the position being browsed.
            string script = gameSession.CurrentGamePosition.Board.GetBoardScript();
            BoardScriptDisplay scriptForm = new BoardScriptDisplay(script);
            scriptForm.ShowDialog();
        }

        private void GameTilesChanged(object sender, EventArgs e)
        {
            // The racks and the exchange area raise TilesChanged, and each edit recomputes the
            // play being built.
            CurrentMoveDisplay.CalculatePlay();
        }

        #region Game Position

        public TileSetDisplay BagDisplay
        {
            get { return bagDisplay1; }
        }

        public RackDisplay RackDisplay(int player)
        {
            // Player 0, or any player while no position is displayed, gets the first rack. Every
            // other number, including the -1 from UserPlayer, gets the second.
            if (DisplayGamePosition == null || player == 0)
                return rackDisplay1;
            return rackDisplay2;
        }
        /// <summary>
        /// The user is identified by which rack is enabled; of two enabled racks, as two players at
        /// the keyboard have, the one of the player to move. The result is -1 when neither rack is
        /// enabled.
        /// </summary>
        public int UserPlayer()
        {
            if (ActualGamePosition != null && RackDisplay(ActualGamePosition.PlayerTurn).Enabled)
                return ActualGamePosition.PlayerTurn;
            RackDisplay rackDisplay = RackDisplay(0);
            if (rackDisplay.Enabled)
                return 0;
            rackDisplay = RackDisplay(1);
            if (rackDisplay.Enabled)
                return 1;
            return -1;
        }
        public RackDisplay UserPlayerRackDisplay
        {
            get { return RackDisplay(UserPlayer()); }
        }
        public ExchangeDisplay ExchangeDisplay
        {
            get { return exchangeDisplay1; }
        }

        private void moveListDisplay1_Load(object sender, EventArgs e)
        {

        }

        public BoardDisplay BoardDisplay
        {
            get { return boardDisplay1; }
        }

        public CurrentMoveDisplay CurrentMoveDisplay
        {
            get { return currentMoveDisplay1; }
        }
        /// <summary>
        /// The position drawn on screen, which ApplyMoveToBoard changes tentatively.
        /// </summary>
        private GamePositionWithoutHistory displayGamePosition;
        /// <summary>
        /// The position last given to UpdateFromGamePosition, kept unchanged so CancelMove and the
        /// AI restart can return to it.
        /// </summary>
        private GamePositionWithoutHistory lastSetGamePosition;
        public GamePositionWithoutHistory DisplayGamePosition
        {
            get { return displayGamePosition; }
        }

        public GamePositionWithoutHistory LastSetGamePosition
        {
            get { return lastSetGamePosition; }
        }

        public GamePosition ActualGamePosition
        {
            // The session's real position, as opposed to the displayed one.
            get { return GameSession.CurrentGamePosition; }
        }


        public DuplicateDisplay DuplicateDisplay
        {
            get { return duplicateDisplay1; }
        }

        public void UpdateFromGamePosition(GamePosition gamePosition)
        {
            // Rebuilds the shown position from scratch: a fresh position with the same players,
            // starting player and rules replays history actions 0 to showingMoveIndex - 1. Then
            // action showingMoveIndex, if it exists, is laid on the board over the position before
            // it when it is a BoardMove, and executed otherwise. Example: at index 3 of 6 actions,
            // with action 3 a board move, the board after actions 0 to 2 is shown with move 3
            // placed on it as the current move.
            displayGamePosition = new GamePositionWithoutHistory(gamePosition.NumberPlayers, gamePosition.StartingPlayer, gamePosition.RuleSettings);
            for (int i = 0; i < showingMoveIndex && i < gamePosition.History.Count; i++)
            {
                Action action = gamePosition.History[i];
                displayGamePosition.ExecuteAction(action);
            }
            if (showingMoveIndex != -1 && showingMoveIndex < gamePosition.History.Count)
            {
                Action action = gamePosition.History[showingMoveIndex];
                if (action is BoardMove)
                {
                    // This calls the overload for GamePositionWithoutHistory, which clones the
                    // replayed position and records it as lastSetGamePosition. The move therefore
                    // lands on the clone, and CancelMove can drop it.
                    UpdateFromGamePosition(displayGamePosition);
                    ApplyMoveToBoard(action);
                }
                else
                {
                    displayGamePosition.ExecuteAction(action);
                    UpdateFromGamePosition(displayGamePosition);
                }
            }
            else
                UpdateFromGamePosition(displayGamePosition);
        }

        /// <summary>
        /// Places a move on the displayed position, passing true as the second argument and
        /// ignoring the challenge result. An exchange also fills the exchange area with its tiles.
        /// Any action that isn't a GameMove is simply executed.
        /// </summary>
        public void ApplyMoveToBoard(Action action)
        {
            GameMove move = action as GameMove;
            if (move != null)
            {
                ChallengeResult dummyChallengeResult;
                DisplayGamePosition.ApplyMoveToBoard(move, true, out dummyChallengeResult);
                Exchange ex = action as Exchange;
                if (ex != null)
                {
                    ExchangeDisplay.Rack = new Rack(ex.ExchangeString, Rules.RackSize);
                }
                CurrentMoveDisplay.Action = move;
            }
            else
                displayGamePosition.ExecuteAction(action);
        }

        /// <summary>
        /// The display gets a clone while the original is kept as lastSetGamePosition, so tentative
        /// changes to the display never reach it. After redrawing and refreshing the visible pages,
        /// this recomputes the play and saves progress. In a two-player game that isn't over, it
        /// then starts the AI search if the player to move has an AI and no search is already
        /// running.
        /// </summary>
        public void UpdateFromGamePosition(GamePositionWithoutHistory gamePosition)
        {
            displayGamePosition = (GamePositionWithoutHistory)gamePosition.Clone();
            lastSetGamePosition = gamePosition;
            InvalidatePlayControls();
            if (gamePosition != null)
            {
                // Racks are re-sorted on every update; the second rack only when the position has
                // more than one player.
                rackDisplay1.Sort();
                if (gamePosition.NumberPlayers > 1)
                    rackDisplay2.Sort();

                if (tabControl.GetPageState(historyPage) != PageState.Invisible)
                    moveListDisplay1.Populate();
                if (tabControl.GetPageState(validMovesPage) != PageState.Invisible)
                {
                    BoardMove move = null;
                    // The move is null when the index is -1 or past the end of the history.
                    if (showingMoveIndex != -1 && showingMoveIndex < ActualGamePosition.History.Count)
                        move = ActualGamePosition.History[showingMoveIndex] as BoardMove;
                    availableMovesDisplay1.Reset(move,
                        lastSetGamePosition, !ActualGamePosition.GameOver);
                }
            }
                this.CurrentMoveDisplay.CalculatePlay();
                PreserveProgress();
                TwoPlayerGame tpGame = GameSession as TwoPlayerGame;
                if (tpGame != null 
                    && !tpGame.CurrentGamePosition.GameOver)
                {
                    AIPlayer currentAI = tpGame.GetAIPlayer(tpGame.CurrentGamePosition.PlayerTurn);
                    // A running search is never restarted here; RunWorkerCompleted handles the
                    // case where the game moved on meanwhile.
                    if (currentAI != null && !aiThinkingBackgroundWorker.IsBusy)
                    {
                        aiThinkingGame = tpGame;
                        aiThinkingHistoryCount = tpGame.CurrentGamePosition.History.Count;
                        aiThinkingBackgroundWorker.RunWorkerAsync();
                    }
                }
        }

        // The game and the length of its history that the running AI search was started for.
        private TwoPlayerGame aiThinkingGame;
        private int aiThinkingHistoryCount;

        /// <summary>
        /// Resets the racks, exchange area and board indicator, asks the other views to repaint,
        /// then recomputes the play, so every control reads the new display position.
        /// </summary>
        private void InvalidatePlayControls()
        {
            Invalidate();
            rackDisplay1.Reset();
            rackDisplay2.Reset();
            BoardDisplay.ResetIndicator();
            BagDisplay.Invalidate();
            ExchangeDisplay.Reset();
            bagSummary.Invalidate();
            unseenTilesDisplay1.Invalidate();
            vsHistoryDisplay1.Invalidate();
            CurrentMoveDisplay.CalculatePlay();
        }

        /// <summary>
        /// Commits an action to the actual two-player position, for the user's submit and the AI's
        /// result alike, then lets ExecuteNextMoves act on the position with the shared generator.
        /// </summary>
        private void TwoPlayerNext(Action move)
        {
            TwoPlayerGame game = (TwoPlayerGame)GameSession;
            game.CurrentGamePosition.ExecuteAction(move);
            GameLogic.TwoPlayerGame.ExecuteNextMoves(random, game.CurrentGamePosition);
            if (game.CurrentGamePosition.GameOver)
            {
                // The result scores seat 0 minus seat 1, written with a sign: 312 - 287 gives
                // "+25", 280 - 300 gives "-20", and a tie gives "+0".
                Result result = new Result();
                result.Score = game.CurrentGamePosition.Scores(0)-
                    game.CurrentGamePosition.Scores(1);
                if(result.Score<0)
                result.ScoreString = result.Score.ToString("G7");
                else
                result.ScoreString = "+"+result.Score.ToString("G7");
                // A clone is stored so the result keeps the finished game even after this session
                // changes.
                result.GameSession = (GameSession)GameSession.Clone();
                ResultsWindow window = new ResultsWindow(result);
                window.ShowDialog();
                // The valid-moves page appears once the game is over.
                if (tabControl.GetPageState(validMovesPage) == PageState.Invisible)
                    tabControl.Add(validMovesPage);
            }
            if (tabControl.GetPageState(vsHistoryPage) != PageState.Invisible)
                vsHistoryDisplay1.Populate(Torbevik.Program.MainDisplay.GameSession, Torbevik.Program.MainDisplay.ActualGamePosition.History);
            // Selecting History.Count shows the position after every action. When this is a change
            // of selection, the redraw also starts the AI if it is to move next.
            showingMoveIndex = ActualGamePosition.History.Count;
            vsHistoryDisplay1.SelectedMove = showingMoveIndex;
        }

        /// <summary>
        /// In duplicate mode only board moves are added. In two-player mode whatever action is
        /// current is submitted, and in recreate mode the user's draw and then that action.
        /// </summary>
        public void SubmitMove(bool withKeyboard)
        {
            // A current action that isn't a BoardMove leaves move null, which duplicate mode
            // ignores.
            BoardMove move = this.CurrentMoveDisplay.Action as BoardMove;
            HowToPlayControl.SetEvent(AdviceEvent.SubmitPressed);
            DuplicateGame dupe = GameSession as DuplicateGame;
            if (dupe != null && move != null)
            {
                tabControl.SelectedIndex = 0;
                DuplicateDisplay.AddDuplicateMove(move);
            }

            RecreateGameSession r = GameSession as RecreateGameSession;
            if (r != null)
            {
                // The tiles taken from the bag reach the position first, so the play finds them
                // on the rack; a draw alone leaves the turn where it is.
                Draw draw = CurrentMoveDisplay.CalculateDraw();
                if (draw != null)
                    r.CurrentGamePosition.ExecuteAction(draw);
                if (CurrentMoveDisplay.Action != null)
                    r.CurrentGamePosition.ExecuteAction(CurrentMoveDisplay.Action);
                if (tabControl.GetPageState(vsHistoryPage) != PageState.Invisible)
                    vsHistoryDisplay1.Populate(GameSession, ActualGamePosition.History);
                showingMoveIndex = ActualGamePosition.History.Count;
                // SelectedMoveChanged shows the new position, but fires only on a change.
                if (vsHistoryDisplay1.SelectedMove == showingMoveIndex)
                    UpdateFromGamePosition(ActualGamePosition);
                vsHistoryDisplay1.SelectedMove = showingMoveIndex;
            }
            TwoPlayerGame tp = GameSession as TwoPlayerGame;
            if (tp != null)
            {
                // In two-player mode, whatever action the current move display holds goes to the
                // game unchanged.
                TwoPlayerNext(this.CurrentMoveDisplay.Action);
            }
            // In duplicate mode, a keyboard submit puts the board indicator back on the submitted
            // move's square.
            if (withKeyboard
                && dupe != null
                && move != null)
                BoardDisplay.PositionIndicator(move.XPos, move.YPos);

        }
        #endregion

        public bool ValidMovesShown
        {
            get
            {
                // False without a position; otherwise true once the game is over or when the
                // setting asks to always show valid moves.
                return ActualGamePosition != null
                    && (ActualGamePosition.GameOver ||
                     Program.Settings.AlwaysShowValidMoves);
            }
        }

        private void tabControl_TabIndexChanged(object sender, EventArgs e)
        {

        }

        private void tabControl_TabStatusChanged(object sender, TabChangedEventArgs e)
        {
            // The font size of the valid-moves list is locked while its page is only temporarily
            // visible; any other new state of that page unlocks it.
            if (e.TabPageChanged == validMovesPage)
            {
                if (e.NewPageState == PageState.TemporarilyVisible)
                    availableMovesDisplay1.FontSizeLocked = true;
                else
                    availableMovesDisplay1.FontSizeLocked = false;
            }
        }

        private void gameBrowseControlSet1_MoveToEndPressed(object sender, EventArgs e)
        {
            // The browse buttons keep the selection within 0 to History.Count - 1, where the last
            // action is shown laid over the position before it. Selecting History.Count is left to
            // submits and InitialiseDisplayForGame. With an empty history, this button selects -1,
            // the start.
            vsHistoryDisplay1.SelectedMove = ActualGamePosition.History.Count - 1;
        }

        private void gameBrowseControlSet1_MoveToStartPressed(object sender, EventArgs e)
        {
            vsHistoryDisplay1.SelectedMove = 0;
        }

        private void gameBrowseControlSet1_NextPressed(object sender, EventArgs e)
        {
            // Example: with 10 actions, Next stops at 9.
            if (vsHistoryDisplay1.SelectedMove < ActualGamePosition.History.Count - 1)
                vsHistoryDisplay1.SelectedMove += 1;
        }

        private void gameBrowseControlSet1_PreviousPressed(object sender, EventArgs e)
        {
            if (vsHistoryDisplay1.SelectedMove > 0)
                vsHistoryDisplay1.SelectedMove -= 1;
        }

        private void vsHistoryDisplay1_SelectedMoveChanged(object sender, EventArgs e)
        {
            // Sessions without a position ignore selection changes.
            if (this.GameSession.CurrentGamePosition == null)
                return;
           // The selection drives showingMoveIndex, so every selection change, including the ones
           // made in code, redraws the game.
           showingMoveIndex = vsHistoryDisplay1.SelectedMove;
            UpdateFromGamePosition(GameSession.CurrentGamePosition);
        }

        private void resetSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Really reset settings?", "Reset settings",
                MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                Torbevik.Program.Settings = new ProgramSettings();
                // The grids and the development menu follow the new object, as at start.
                foreach (Control control in Controls)
                {
                    var display = control as GridDisplay;
                    if (display != null)
                        display.VisualSettings = Torbevik.Program.Settings.GridVisualSettings;
                }
                // The development menu is removed whatever the new settings hold, and comes back
                // only through the settings editor.
                menuStrip1.Items.Remove(developmentToolStripMenuItem);
                InitialiseDisplayForGame();
                Refresh();
                Torbevik.Program.Settings.Save(ProgramSettings.Filename());
            }
        }

        /// <summary>
        /// Runs on the worker thread. It only reads the game it was started for and returns the
        /// chosen action through e.Result, so nothing here touches controls.
        /// </summary>
        private void aiThinkingBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Reads the field once; the AI for the current turn is looked up again here, on the
            // worker thread.
            var game = aiThinkingGame;
            AIPlayer currentAI = game.GetAIPlayer(game.CurrentGamePosition.PlayerTurn);
            Action move = currentAI.GetAction(game.CurrentGamePosition);
            e.Result = move;
        }

        internal void CancelMove()
        {
            // Throws away tentative changes by replacing the display with a fresh clone of the
            // last set position and resetting the controls. The game itself is untouched.
            displayGamePosition = (GamePositionWithoutHistory)lastSetGamePosition.Clone();
            InvalidatePlayControls();
        }

        /// <summary>
        /// BackgroundWorker raises this on the UI thread, so the AI move is applied like a user
        /// submit. If DoWork threw, reading e.Result rethrows that error. A move found for a game
        /// or turn that has been replaced since is dropped, and the search starts again when the
        /// AI is to move in the game shown.
        /// </summary>
        private void aiThinkingBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            TwoPlayerGame tpGame = GameSession as TwoPlayerGame;
            // Both the session object and its history length must match what the search started
            // from; otherwise the result is dropped.
            if (tpGame == aiThinkingGame && tpGame.CurrentGamePosition.History.Count == aiThinkingHistoryCount)
                TwoPlayerNext((Action)e.Result);
            else if (tpGame != null && tpGame.GetAIPlayer(tpGame.CurrentGamePosition.PlayerTurn) != null)
                UpdateFromGamePosition(lastSetGamePosition);
        }
   }
}
