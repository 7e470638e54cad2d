using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Torbevik.Display;
using Torbevik.GameLogic;
using Xunit;

namespace Torbevik.Tests
{
    /// <summary>
    /// One test a job of the plan, reached through the main window as a user reaches it. Needs a
    /// display (run under Xvfb).
    /// </summary>
    public class JobTests
    {
        [Fact]
        public void ValidMovesPageListsEveryPlayShowsTheClickedOneAndSorts()
        {
            MainDisplay main = Start(false);
            Program.Settings.AlwaysShowValidMoves = true;
            // As File > Open starts a game; a fixed draw, so that the rack has plays.
            main.GameSession = new TwoPlayerGame(Program.Settings.RuleSettings, 0);
            TwoPlayerGame.ExecuteNextMoves(new Random(1), main.ActualGamePosition);
            main.InitialiseDisplayForNewGame();
            AvailableMovesDisplay page = Find<AvailableMovesDisplay>(main).Single();
            ((TabControl)page.Parent.Parent).SelectedTab = (TabPage)page.Parent;
            ListView list = Find<ListView>(page).Single();
            int plays = main.ActualGamePosition.GetValidMoves().Select(m => m.ToStringAndLeave()).Distinct().Count();
            // Mid-game the page starts empty; its button adds the plays once they are found.
            WaitFor(() => { Press(page, "Add All Plays"); return list.Items.Count == plays; });

            // The last play, clicked, shows on the board; simulated, it heads the Iterations column.
            ListViewItem last = list.Items[plays - 1];
            last.Selected = true;
            Assert.NotEqual(main.ActualGamePosition.Board.GetBoardScript(), main.DisplayGamePosition.Board.GetBoardScript());
            Press(page, "Simulate");
            WaitFor(() => last.SubItems[2].Text != "");
            list.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(item => item.Text == "&Stop Simulating").PerformClick();
            Invoke(list, "OnColumnClick", new ColumnClickEventArgs(2));
            Assert.Same(last, list.Items[0]);

            // Without AlwaysShowValidMoves the page comes with the end of the game, here after six
            // passes, and lists the plays of the last position: the same racks, so the same plays.
            TabControl tabs = (TabControl)page.Parent.Parent;
            Program.Settings.AlwaysShowValidMoves = false;
            main.InitialiseDisplayForGame();
            Assert.DoesNotContain(page.Parent, tabs.TabPages.Cast<Control>());
            Answer(dialog => dialog.Close());
            while (!main.ActualGamePosition.GameOver)
            {
                main.CurrentMoveDisplay.Action = new Pass { PlayerNumber = main.ActualGamePosition.PlayerTurn };
                main.SubmitMove(false);
            }
            Assert.Contains(page.Parent, tabs.TabPages.Cast<Control>());
            // The ended game takes no more moves, by the button or by Enter at the exchange rack.
            Assert.False(main.CurrentMoveDisplay.SubmitButtonEnabled());
            Invoke(main.ExchangeDisplay, "OnKeyPress", new KeyPressEventArgs('\r'));
            WaitFor(() => list.Items.Count == plays);
            list.Items[0].Selected = true;
            Assert.NotEqual(main.ActualGamePosition.Board.GetBoardScript(), main.DisplayGamePosition.Board.GetBoardScript());
            End(main);
        }

        [Fact]
        public void DuplicateHintAndShowBestAnswerWhileTheMoveSearchRuns()
        {
            MainDisplay main = Start(false);
            // A second game at once, while the first one's move search still runs.
            main.NewGame(typeof(DuplicateGame));
            main.NewGame(typeof(DuplicateGame));
            int best = main.ActualGamePosition.GetValidMoves().Max(move => move.Score);
            Press(main.DuplicateDisplay, "hint");
            Assert.Equal("Top score is " + best, Find<Label>(main.DuplicateDisplay).Single(label => label.Name == "theBest").Text);

            main.NewGame(typeof(DuplicateGame));
            best = main.ActualGamePosition.GetValidMoves().Max(move => move.Score);
            Press(main.DuplicateDisplay, "reveal");
            Assert.Equal(best, ((BoardMoveInList)Find<ListBox>(main.DuplicateDisplay).Single().Items[0]).boardMove.Score);
            End(main);
        }

        [Fact]
        public void ResetSizePositionGivesBackTheDesignedSize()
        {
            MainDisplay main = Start(false);
            main.Size = new Size(500, 400);
            MenuItem(main, "&Reset Size/Position").PerformClick();
            Assert.Equal(new Size(792, 534), main.ClientSize);
            End(main);
        }

        [Fact]
        public void AdviceWindowTogglesInADuplicateGameAndAboutOpens()
        {
            MainDisplay main = Start(false);
            main.NewGame(typeof(DuplicateGame));
            Invoke(main.MainMenuStrip, "OnMenuActivate", EventArgs.Empty);
            ToolStripMenuItem advice = MenuItem(main, "Ad&vice Window");
            Assert.True(advice.Enabled && advice.Checked);
            advice.PerformClick();
            Assert.False(main.HowToPlayControl.Visible);

            string title = null;
            Answer(dialog => { title = dialog.Text; dialog.Close(); });
            MenuItem(main, "&About").PerformClick();
            Assert.Equal("About Torbevik", title);
            End(main);
        }

        [Fact]
        public void DevelopmentMenuWritesPicturesAndShowsTheBoardScript()
        {
            MainDisplay main = Start(true);
            main.NewGame(typeof(DuplicateGame));
            Answer(dialog => { Press(dialog, "&Write GIFs"); dialog.Close(); });
            MenuItem(main, "&Gif Grabber").PerformClick();
            Assert.True(File.Exists("BlankQ.gif") && File.Exists("threetimesword_dwn.gif"));
            Array.ForEach(Directory.GetFiles(".", "*.gif"), File.Delete);

            string script = null;
            Answer(dialog => { script = Find<TextBox>(dialog).Single().Text; dialog.Close(); });
            MenuItem(main, "&Board Script").PerformClick();
            Assert.Equal(main.ActualGamePosition.Board.GetBoardScript(), script);
            End(main);
        }

        [Fact]
        public void RackButtonsKeyboardAndRightClickMoveTheTiles()
        {
            MainDisplay main = Start(false);
            main.NewGame(typeof(DuplicateGame));
            RackDisplay rack = main.UserPlayerRackDisplay;
            string sorted = rack.Rack.ToString();
            for (int i = 0; i < 20 && rack.Rack.ToString() == sorted; i++)
                Press(main, "shuffleButton1");
            Assert.NotEqual(sorted, rack.Rack.ToString());
            Press(main, "sortButton1");
            Assert.Equal(sorted, rack.Rack.ToString());

            // F, H and W, the menus' mnemonics, reach the board too, where they place nothing
            // before a click sets the indicator.
            foreach (char typed in "fhw")
                Type(main.BoardDisplay, typed);
            Assert.Equal(sorted, rack.Rack.ToString());
            // A letter typed at the indicator, set by a click on H8, is taken back by a right-click.
            Mouse(main, "OnMouseDown", MouseButtons.Left);
            Mouse(main, "OnMouseUp", MouseButtons.Left);
            char letter = sorted.OrderBy(c => "FHW".IndexOf(c) < 0).First(char.IsLetter);
            Type(main.BoardDisplay, char.ToLower(letter));
            Assert.Equal(Tiles.AsciiToTile(letter), main.DisplayGamePosition.Board.GetTile(7, 7));
            Mouse(main, "OnMouseClick", MouseButtons.Right);
            Assert.Equal(Tile.NoTile, main.DisplayGamePosition.Board.GetTile(7, 7));
            Assert.Equal(sorted.OrderBy(c => c), rack.Rack.ToString().OrderBy(c => c));
            End(main);
        }

        [Fact]
        public void ChangedSessionIsAutosavedAndRestoredByTheNextWindow()
        {
            MainDisplay main = Start(false);
            main.NewGame(typeof(DuplicateGame));
            string rack = main.UserPlayerRackDisplay.Rack.ToString();
            // Disposed, not closed, so only the autosave can have written the session.
            main.Dispose();
            main = new MainDisplay();
            Assert.IsType<DuplicateGame>(main.GameSession);
            Assert.Equal(rack, main.UserPlayerRackDisplay.Rack.ToString());
            End(main);
        }

        // As the program starts, with no saved game and no start prompt.
        private static MainDisplay Start(bool developmentFeatures)
        {
            File.Delete(GameSession.Filename());
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            Program.Settings = new ProgramSettings();
            Program.Settings.ShowGamePromptAtStart = false;
            Program.Settings.DevelopmentFeatures = developmentFeatures;
            MainDisplay main = new MainDisplay();
            main.Show();
            Application.DoEvents();
            return main;
        }

        private static void End(MainDisplay main)
        {
            main.Dispose();
            File.Delete(GameSession.Filename());
        }

        private static void Press(Control parent, string button)
        {
            Find<Button>(parent).Single(found => found.Text == button || found.Name == button).PerformClick();
        }

        private static void Mouse(MainDisplay main, string method, MouseButtons button)
        {
            Rectangle h8 = main.BoardDisplay.TileRectangle(8, 8);
            Invoke(main.BoardDisplay, method, new MouseEventArgs(button, 1, h8.X + h8.Width / 2, h8.Y + h8.Height / 2, 0));
        }

        // As the message loop hands on a typed character: the window's mnemonics get it first
        // unless the control claims it.
        private static void Type(Control control, char typed)
        {
            Message message = Message.Create(control.Handle, 0x102, (IntPtr)typed, IntPtr.Zero);
            Assert.False(control.PreProcessMessage(ref message));
            Invoke(control, "OnKeyPress", new KeyPressEventArgs(typed));
        }

        private static void Invoke(Control control, string method, EventArgs e)
        {
            control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null)
                .Invoke(control, new object[] { e });
            Application.DoEvents();
        }

        private static ToolStripMenuItem MenuItem(MainDisplay main, string text)
        {
            List<ToolStripMenuItem> items = main.MainMenuStrip.Items.OfType<ToolStripMenuItem>().ToList();
            for (int i = 0; i < items.Count; i++)
                items.AddRange(items[i].DropDownItems.OfType<ToolStripMenuItem>());
            return items.Single(item => item.Text == text);
        }

        // Works the next modal dialog from within its own message loop.
        private static void Answer(Action<Form> answer)
        {
            var timer = new System.Windows.Forms.Timer { Enabled = true };
            timer.Tick += delegate
            {
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(form => form.Modal);
                if (dialog != null)
                {
                    timer.Dispose();
                    answer(dialog);
                }
            };
        }

        private static IEnumerable<T> Find<T>(Control control) where T : Control
        {
            return control.Controls.Cast<Control>().SelectMany(child => Find<T>(child).Concat(child is T ? new[] { (T)child } : new T[0]));
        }

        private static void WaitFor(Func<bool> condition)
        {
            for (DateTime end = DateTime.Now.AddSeconds(60); !condition(); Application.DoEvents())
                Assert.True(DateTime.Now < end, "timed out");
        }
    }
}
