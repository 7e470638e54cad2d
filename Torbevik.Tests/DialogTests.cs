/*
 * Drives the main window's dialogs the way a user would. Each test arms Answer before the click
 * that opens a modal dialog, and the action handed in then runs from a timer tick inside that
 * dialog's own message loop, where it can fill in fields and press buttons. Find and Items walk
 * the control tree and the menu tree depth first. FillIn uses Find to reach a file dialog's name
 * box and its button. NewMainDisplay deletes the saved session and resets Program.Settings, so
 * each window starts fresh, and the tests delete the files they wrote at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PersistentObjects;
using Torbevik.Display;
using Torbevik.GameLogic;
using Torbevik.GameLogic.AIPlayers;
using Xunit;

namespace Torbevik.Tests
{
    public class DialogTests
    {
        [Fact]
        public void ResultOfAFinishedGameIsKeptForTheResultsHistory()
        {
            // With the results file gone, the history window below can only read back the result
            // written by this test.
            File.Delete(Results.Filename());
            Result result = new Result();
            result.ScoreString = "+30";
            result.GameSession = new NullGameSession();
            // Building the window with a result and disposing it at once is enough to store that
            // result, as the next window reads it back.
            new ResultsWindow(result).Dispose();

            // Window > Results History passes no new result.
            ResultsWindow history = new ResultsWindow(null);
            // Single fails the test unless the list holds exactly one entry, which is why the
            // results file was deleted first.
            ListViewItem kept = Find<ListView>(history).Single().Items.Cast<ListViewItem>().Single();
            // The second column holds the fallback text expected for a NullGameSession; the third
            // holds the score string as given.
            Assert.Equal("No summary available", kept.SubItems[1].Text);
            Assert.Equal("+30", kept.SubItems[2].Text);
            history.Dispose();
            File.Delete(Results.Filename());
        }

        [Fact]
        public void SavedGameOpensInTheSamePosition()
        {
            MainDisplay display = NewMainDisplay();
            TwoPlayerGame game = new TwoPlayerGame(Program.Settings.RuleSettings, 0);
            // ExecuteNextMoves runs before and after the best-scoring play, as in the game logic
            // tests, so the saved game already has a move on the board.
            TwoPlayerGame.ExecuteNextMoves(display.Random, game.CurrentGamePosition);
            game.CurrentGamePosition.ExecuteAction(new MaximumScorePlayer().GetAction(game.CurrentGamePosition));
            TwoPlayerGame.ExecuteNextMoves(display.Random, game.CurrentGamePosition);
            display.GameSession = game;
            display.InitialiseDisplayForNewGame();
            // Board script and bag count, taken before saving, are what the reopened game must
            // match.
            string board = game.CurrentGamePosition.Board.GetBoardScript();
            int bag = game.CurrentGamePosition.Bag.Total;
            string file = Path.GetFullPath("DialogTests.qgm");
            // Answer is armed first because PerformClick stays in the file dialog's modal loop
            // until FillIn presses Save.
            Answer(dialog => FillIn(dialog, file, "Save"));
            MenuItem(display, "&Save As").PerformClick();

            // A different game type is installed, so the IsType check can only pass if Open really
            // replaced the session.
            display.NewGame(typeof(DuplicateGame));
            Answer(dialog => FillIn(dialog, file, "Open"));
            MenuItem(display, "&Open").PerformClick();
            Assert.IsType<TwoPlayerGame>(display.GameSession);
            Assert.Equal(board, display.DisplayGamePosition.Board.GetBoardScript());
            Assert.Equal(bag, display.DisplayGamePosition.Bag.Total);

            // Opened again while the game played on is browsed back to the same index.
            game.CurrentGamePosition.ExecuteAction(new MaximumScorePlayer().GetAction(game.CurrentGamePosition));
            display.GameSession = game;
            display.InitialiseDisplayForNewGame();
            Button previous = Find<Button>(display).Single(button => button.Text == "<");
            // OnClick is protected, so it is reached by reflection; this steps the display back
            // one position.
            typeof(Button).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(previous, new object[] { EventArgs.Empty });
            Answer(dialog => FillIn(dialog, file, "Open"));
            MenuItem(display, "&Open").PerformClick();
            // The board must be the one from the file, not the position played on in memory nor
            // the one browsed to.
            Assert.Equal(board, display.DisplayGamePosition.Board.GetBoardScript());
            display.Dispose();
            File.Delete(file);
            File.Delete(GameSession.Filename());
        }

        [Fact]
        public void FileThatIsNotAGameIsRefusedAndTheGameKept()
        {
            MainDisplay display = NewMainDisplay();
            display.NewGame(typeof(DuplicateGame));
            GameSession game = display.GameSession;
            string file = Path.GetFullPath("DialogTests.qgm");
            // Text that cannot be read as a saved game.
            File.WriteAllText(file, "not a game");
            string message = null;
            Answer(dialog =>
            {
                // The inner Answer is armed while the file dialog is the newest form, so its timer
                // skips that dialog and catches the message box shown once Open fails.
                Answer(box =>
                {
                    message = box.Text;
                    box.Close();
                });
                FillIn(dialog, file, "Open");
            });
            MenuItem(display, "&Open").PerformClick();
            Assert.Equal("The file could not be loaded", message);
            // A failed load must leave the very same session object in place.
            Assert.Same(game, display.GameSession);
            display.Dispose();
            File.Delete(file);
            File.Delete(GameSession.Filename());
        }

        [Fact]
        public void SettingsEditIsSavedAtOnce()
        {
            MainDisplay display = NewMainDisplay();
            display.NewGame(typeof(DuplicateGame));
            // Shown, as the dialog then disables the window under Mono.
            Program.Settings.ShowGamePromptAtStart = false;
            display.Show();
            // Deleting the settings file lets the dialog tell whether the edit was written before
            // OK is pressed.
            File.Delete(ProgramSettings.Filename());
            bool savedBeforeClosing = false;
            Answer(dialog =>
            {
                FieldInfo field = typeof(ProgramSettings).GetField("AlwaysShowValidMoves");
                // Each setting's checkbox carries the FieldInfo of its field in Tag, so the box is
                // found by field rather than by its label.
                Find<CheckBox>(dialog).Single(box => field.Equals(box.Tag)).Checked = true;
                // Checked before OK, so an existing file proves the change was saved as soon as
                // the box was ticked.
                savedBeforeClosing = File.Exists(ProgramSettings.Filename());
                Find<Button>(dialog).Single(button => button.Text == "OK").PerformClick();
            });
            MenuItem(display, "&Settings").PerformClick();
            Assert.True(savedBeforeClosing);
            // Read back through Persistent.Load rather than Program.Settings, so the stored file
            // itself is checked.
            Assert.True(((ProgramSettings)Persistent.Load(ProgramSettings.Filename())).AlwaysShowValidMoves);
            display.Dispose();

            // With no game started an edit is applied too, and there is nothing to browse.
            display = NewMainDisplay();
            Program.Settings.ShowGamePromptAtStart = false;
            display.Show();
            Answer(dialog =>
            {
                FieldInfo field = typeof(ProgramSettings).GetField("AlwaysShowValidMoves");
                Find<CheckBox>(dialog).Single(box => field.Equals(box.Tag)).Checked = true;
                Find<Button>(dialog).Single(button => button.Text == "OK").PerformClick();
            });
            MenuItem(display, "&Settings").PerformClick();
            Assert.True(Program.Settings.AlwaysShowValidMoves);
            // No NewGame was called on this window, so the browse controls must stay hidden.
            Assert.False(Find<GameBrowseControlSet>(display).Single().Visible);
            display.Dispose();
            File.Delete(ProgramSettings.Filename());
            File.Delete(GameSession.Filename());
        }

        private static MainDisplay NewMainDisplay()
        {
            File.Delete(GameSession.Filename());
            Program.Settings = new ProgramSettings();
            return new MainDisplay();
        }

        private static ToolStripMenuItem MenuItem(MainDisplay display, string text)
        {
            // Single throws if the text, mnemonic ampersand included, matches no item or more than
            // one.
            return Items(display.MainMenuStrip.Items).Single(item => item.Text == text);
        }

        /// <summary>
        /// Yields each menu item before its children, recursing into every drop-down; separators
        /// and other item kinds are skipped.
        /// </summary>
        private static IEnumerable<ToolStripMenuItem> Items(ToolStripItemCollection items)
        {
            foreach (ToolStripMenuItem item in items.OfType<ToolStripMenuItem>())
            {
                yield return item;
                foreach (ToolStripMenuItem child in Items(item.DropDownItems))
                    yield return child;
            }
        }

        /// <summary>
        /// Types the file name into a file dialog and presses its Save or Open button.
        /// </summary>
        private static void FillIn(Form dialog, string file, string button)
        {
            // The file name box is the only combo box that takes typed text, which is how it is
            // told apart from the dialog's other combo boxes.
            Find<ComboBox>(dialog).Single(box => box.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
            Find<Button>(dialog).Single(found => found.Text == button).PerformClick();
        }

        /// <summary>
        /// Works the next modal dialog, one opened after this call, from within its own message
        /// loop.
        /// </summary>
        private static void Answer(Action<Form> answer)
        {
            // The form that is newest when Answer is armed is remembered, so a dialog that is
            // already open is never mistaken for the next one.
            Form before = Application.OpenForms.Cast<Form>().LastOrDefault();
            Timer timer = new Timer();
            timer.Tick += delegate
            {
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault();
                // Only a modal form that opened after arming counts; until one appears, each tick
                // does nothing.
                if (dialog != null && dialog != before && dialog.Modal)
                {
                    // The timer is disposed before the answer runs, so each Answer handles exactly
                    // one dialog, even if the answer opens further modal loops.
                    timer.Dispose();
                    answer(dialog);
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Depth first: each match comes before the matches nested inside it, at every level of
        /// containers.
        /// </summary>
        private static IEnumerable<T> Find<T>(Control control) where T : Control
        {
            foreach (Control child in control.Controls)
            {
                if (child is T)
                    yield return (T)child;
                foreach (T found in Find<T>(child))
                    yield return found;
            }
        }
    }
}
