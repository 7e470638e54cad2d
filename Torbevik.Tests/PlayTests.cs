using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Torbevik.Display;
using Torbevik.GameLogic;
using Torbevik.GameLogic.AIPlayers;
using Xunit;

namespace Torbevik.Tests
{
    /// <summary>
    /// Each game mode played through the main window as a user plays it: squares clicked, letters
    /// typed, buttons pressed and tiles dragged, by raising the controls' own events. Needs a
    /// display (run under Xvfb).
    /// </summary>
    public class PlayTests
    {
        [Fact]
        public void DuplicatePlayIsListedAndNextTurnScoresTheBest()
        {
            MainDisplay main = StartProgram();
            main.NewGame(typeof(DuplicateGame));
            BoardMove best = BestTypeablePlay(main.ActualGamePosition);

            Type(main, best);
            Press(main.BoardDisplay, '\r');
            ListBox list = Find<ListBox>(main, "listBox1");
            Assert.Equal(best.ToString(), ((BoardMoveInList)list.Items[0]).boardMove.ToString());

            DuplicateDisplay duplicate = main.DuplicateDisplay;
            WaitFor(() => !((System.ComponentModel.BackgroundWorker)Field(duplicate, "moveFinderBackgroundWorker")).IsBusy);
            Click(Find<Button>(main, "reveal"));
            Click(Find<Button>(main, "next"));

            // The board takes the best play found by the computer; the user scores the listed one.
            int topScore = main.ActualGamePosition.Scores(0);
            Assert.True(topScore >= best.Score);
            Assert.Equal(best.Score, ((DuplicateGame)main.GameSession).PlayerScore);
            Assert.Equal("Score: " + best.Score + " out of a possible " + topScore, Find<Label>(main, "playerScoreLabel").Text);
            main.Close();
        }

        [Fact]
        public void ComputerAnswersThePlayOfTheUser()
        {
            MainDisplay main = StartProgram();
            NewGameVsComputer(main);
            TwoPlayerGame game = (TwoPlayerGame)main.GameSession;
            Assert.NotNull(game.GetAIPlayer(1));
            // A tile put out for exchange comes back when its letter is typed at the rack.
            RackDisplay rack = main.UserPlayerRackDisplay;
            string before = rack.Rack.ToString();
            int letter = before.IndexOfAny("ABCDEFGHIJKLMNOPQRSTUVWXYZ".ToCharArray());
            rack.RightClicked(letter, 0);
            Press(rack, before[letter]);
            Assert.Equal(before, rack.Rack.ToString());
            Assert.True(main.ExchangeDisplay.Empty());
            BoardMove play = BestTypeablePlay(main.ActualGamePosition);

            Type(main, play);
            Press(main.BoardDisplay, '\r');
            WaitFor(() => main.ActualGamePosition.PlayerTurn == 0);

            Assert.Equal(play.Score, main.ActualGamePosition.Scores(0));
            Assert.Equal(1, main.ActualGamePosition.History.Last(a => a is GameMove).PlayerNumber);

            // A game set up while the computer searches, as after a long search, gets no move of
            // the game before, and the computer still plays first there. The search reports back
            // through the window's messages, so none of them run before the game is set up.
            TwoPlayerGame next = new TwoPlayerGame(Program.Settings.RuleSettings, 1);
            TwoPlayerGame.ExecuteNextMoves(main.Random, next.CurrentGamePosition);
            next.SetAIPlayer(1, new MaximumScorePlayer());
            Type(main, BestTypeablePlay(main.ActualGamePosition));
            typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(main.BoardDisplay, new object[] { new KeyPressEventArgs('\r') });
            main.GameSession = next;
            main.InitialiseDisplayForNewGame();
            WaitFor(() => next.CurrentGamePosition.PlayerTurn == 0);
            Assert.Equal(1, next.CurrentGamePosition.History.Single(a => a is GameMove).PlayerNumber);
            main.Close();
        }

        [Fact]
        public void TwoPlayersAtTheKeyboardPlayTheirOwnTurns()
        {
            MainDisplay main = StartProgram();
            // No computer player, and the second player starts: Enter submits that player's pass.
            main.GameSession = new TwoPlayerGame(Program.Settings.RuleSettings, 1);
            TwoPlayerGame.ExecuteNextMoves(main.Random, main.ActualGamePosition);
            main.InitialiseDisplayForNewGame();
            Press(main.BoardDisplay, '\r');
            Assert.Equal(1, main.ActualGamePosition.History.Last(a => a is Pass).PlayerNumber);
            Assert.Equal(0, main.ActualGamePosition.PlayerTurn);
            main.Close();
        }

        [Fact]
        public void RecreateModeTakesTypedTilesFromTheBag()
        {
            MainDisplay main = StartProgram();
            main.NewGame(typeof(RecreateGameSession));
            foreach (char letter in "CAT")
            {
                Press(main.UserPlayerRackDisplay, letter);
            }
            Assert.Equal(97, main.DisplayGamePosition.Bag.Total);

            // With one tile laid there is no play, so the draw is submitted alone. It then shows
            // as the player's own tiles, and is not there to be submitted again.
            ClickSquare(main.BoardDisplay, 8, 8);
            Press(main.BoardDisplay, 'C');
            Click(Find<Button>(main, "submitButton"));
            Assert.Equal(97, main.ActualGamePosition.Bag.Total);
            Assert.Null(main.CurrentMoveDisplay.CalculateDraw());
            Assert.Equal("ACT????", main.UserPlayerRackDisplay.Rack.ToString());

            // Every drawn tile goes onto the board, and the play is still no pass.
            ClickSquare(main.BoardDisplay, 8, 8);
            foreach (char letter in "CAT")
            {
                Press(main.BoardDisplay, letter);
            }
            Assert.Equal("H8 CAT (10)", main.CurrentMoveDisplay.Action.ToString());

            Click(Find<Button>(main, "submitButton"));
            Assert.Equal(10, main.ActualGamePosition.Scores(0));
            Assert.Equal(Tile.C, main.ActualGamePosition.Board.GetTile(7, 7));
            Assert.Equal(97, main.ActualGamePosition.Bag.Total);

            // The other player's draw reaches the position before that player's play, here a
            // single tile typed at the board straight from the bag.
            ClickSquare(main.BoardDisplay, 11, 8);
            Press(main.BoardDisplay, 'S');
            Assert.Equal("H8 CATS (6)", main.CurrentMoveDisplay.Action.ToString());
            Assert.Equal("Draw S", ((Label)Field(main.CurrentMoveDisplay, "drawLabel")).Text);
            Click(Find<Button>(main, "submitButton"));
            Assert.Equal(6, main.ActualGamePosition.Scores(1));
            Assert.Equal(96, main.ActualGamePosition.Bag.Total);
            Assert.Equal(0, main.ActualGamePosition.PlayerTurn);
            main.Close();
        }

        [Fact]
        public void NewGameLeavesNothingOfTheGameBefore()
        {
            MainDisplay main = StartProgram();
            // The second player of a recreate game to move: its rack is the enabled one.
            main.NewGame(typeof(RecreateGameSession));
            Click(Find<Button>(main, "submitButton"));
            Assert.Equal(1, main.UserPlayer());
            main.NewGame(typeof(DuplicateGame));
            Assert.Equal(0, main.UserPlayer());

            // A revealed duplicate turn neither holds back the next game's play nor is autosaved.
            WaitFor(() => !((System.ComponentModel.BackgroundWorker)Field(main.DuplicateDisplay, "moveFinderBackgroundWorker")).IsBusy);
            Click(Find<Button>(main, "reveal"));
            NewGameVsComputer(main);
            Assert.True(main.CurrentMoveDisplay.SubmitButtonEnabled());
            main.Dispose();
            main = new MainDisplay();
            Assert.IsType<TwoPlayerGame>(main.GameSession);
            main.Close();
        }

        [Fact]
        public void TileDroppedOnTheBoardMarginStaysOnTheRack()
        {
            MainDisplay main = StartProgram();
            main.NewGame(typeof(DuplicateGame));
            RackDisplay rack = main.UserPlayerRackDisplay;
            string before = rack.Rack.ToString();

            Drag(rack, rack.TileRectangle(0, 0), main.BoardDisplay, main.BoardDisplay.TileRectangle(0, 5));
            Assert.Equal(before, rack.Rack.ToString());

            // The same drag onto an empty square is taken.
            Drag(rack, rack.TileRectangle(0, 0), main.BoardDisplay, main.BoardDisplay.TileRectangle(8, 8));
            Assert.Equal(before.Substring(1), rack.Rack.ToString());
            Assert.Equal(Tiles.AsciiToTile(before[0]), main.DisplayGamePosition.Board.GetTile(7, 7));

            // Dragged back onto an occupied rack slot, it takes the free slot and leaves the board.
            Drag(main.BoardDisplay, main.BoardDisplay.TileRectangle(8, 8), rack, rack.TileRectangle(3, 0));
            Assert.Equal(before, rack.Rack.ToString());
            Assert.Equal(Tile.NoTile, main.DisplayGamePosition.Board.GetTile(7, 7));
            main.Close();
        }

        /// <summary>
        /// As the program starts it: settings first, then the main window; no saved game and no
        /// start prompt.
        /// </summary>
        private static MainDisplay StartProgram()
        {
            File.Delete(GameSession.Filename());
            // As Application.Run does, so background workers report back on the window's thread.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            Program.Settings = new ProgramSettings();
            Program.Settings.ShowGamePromptAtStart = false;
            MainDisplay main = new MainDisplay();
            // A fixed seed, so each run draws the same racks and has a typeable play.
            typeof(MainDisplay).GetField("random", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(main, new System.Random(1));
            main.Show();
            Application.DoEvents();
            return main;
        }

        /// <summary>
        /// File > New Game > Game vs Computer, with the "Select settings" dialog answered as a user
        /// would: the computer player picked, then OK. Returns on the user's turn.
        /// </summary>
        private static void NewGameVsComputer(MainDisplay main)
        {
            System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer();
            answer.Tick += delegate
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Select settings");
                if (dialog != null)
                {
                    answer.Stop();
                    ComboBox players = Find<ComboBox>(dialog, null);
                    players.SelectedIndex = players.Items.Cast<object>().ToList().FindIndex(p => p.ToString() != "None");
                    dialog.DialogResult = DialogResult.OK;
                }
            };
            answer.Start();
            main.NewGame(typeof(TwoPlayerGame));
            WaitFor(() => main.ActualGamePosition.PlayerTurn == 0);
        }

        /// <summary>
        /// The best horizontal play that uses no blank, so typing its letters lays exactly it.
        /// </summary>
        private static BoardMove BestTypeablePlay(GamePositionWithoutHistory position)
        {
            return position.GetValidMoves().OfType<BoardMove>()
                .Where(m => m.Horizontal && m.WordToPlay == m.WordToPlay.ToUpper())
                .OrderByDescending(m => m.Score).First();
        }

        /// <summary>
        /// Clicks the play's first empty square, which points the indicator right, and types the
        /// letters for the empty squares; the indicator passes over the others.
        /// </summary>
        private static void Type(MainDisplay main, BoardMove play)
        {
            bool clicked = false;
            for (int i = 0; i < play.WordToPlay.Length; i++)
            {
                if (main.ActualGamePosition.Board.GetTile(play.XPos + i, play.YPos) == Tile.NoTile)
                {
                    if (!clicked)
                    {
                        ClickSquare(main.BoardDisplay, play.XPos + i + 1, play.YPos + 1);
                        clicked = true;
                    }
                    Press(main.BoardDisplay, play.WordToPlay[i]);
                }
            }
        }

        private static void ClickSquare(GridDisplay grid, int x, int y)
        {
            Rectangle square = grid.TileRectangle(x, y);
            Point centre = new Point(square.X + square.Width / 2, square.Y + square.Height / 2);
            Raise(grid, "OnMouseDown", centre);
            Raise(grid, "OnMouseUp", centre);
        }

        /// <summary>
        /// The drop point is read from the pointer, so the pointer is moved there before release.
        /// </summary>
        private static void Drag(GridDisplay from, Rectangle fromSquare, GridDisplay to, Rectangle toSquare)
        {
            Point start = new Point(fromSquare.X + fromSquare.Width / 2, fromSquare.Y + fromSquare.Height / 2);
            Point end = to.PointToScreen(new Point(toSquare.X + toSquare.Width / 2, toSquare.Y + toSquare.Height / 2));
            Raise(from, "OnMouseDown", start);
            Cursor.Position = end;
            Application.DoEvents();
            Raise(from, "OnMouseUp", from.PointToClient(end));
            Application.DoEvents();
        }

        private static void Raise(Control control, string method, Point point)
        {
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, point.X, point.Y, 0) });
            Application.DoEvents();
        }

        private static void Press(Control control, char key)
        {
            typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(control, new object[] { new KeyPressEventArgs(key) });
            Application.DoEvents();
        }

        private static void Click(Button button)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(button, new object[] { EventArgs.Empty });
            Application.DoEvents();
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                T found = (child as T != null && (name == null || child.Name == name)) ? (T)child : Find<T>(child, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        private static object Field(object target, string name)
        {
            return target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(target);
        }

        /// <summary>
        /// Lets the window run, background workers included, until the condition holds.
        /// </summary>
        private static void WaitFor(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }
    }
}
