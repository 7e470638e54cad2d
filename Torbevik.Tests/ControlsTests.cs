using System.IO;
using System.Linq;
using System.Windows.Forms;
using MiscControls;
using Torbevik.Display;
using Torbevik.GameLogic;
using Xunit;

namespace Torbevik.Tests
{
    public class ControlsTests
    {
        [Fact]
        public void TabPagesFollowTheGameType()
        {
            File.Delete(GameSession.Filename());
            Program.Settings = new ProgramSettings();
            MainDisplay display = new MainDisplay();
            BreakoutTabControl tabs = display.Controls.OfType<BreakoutTabControl>().Single();
            // With no game, only the game history page is left.
            Assert.Equal(new[] { "Game" }, Tabs(tabs));

            // Each mode sets its own pages, whatever the one before left.
            display.NewGame(typeof(RecreateGameSession));
            Assert.Equal(new[] { "Game", "Bag" }, Tabs(tabs));
            display.NewGame(typeof(DuplicateGame));
            Assert.Equal(new[] { "Duplicate", "History" }, Tabs(tabs));
            display.NewGame(typeof(RecreateGameSession));
            Assert.Equal(new[] { "Game", "Bag" }, Tabs(tabs));

            // The way File > Open starts a game that was saved.
            display.GameSession = new TwoPlayerGame(Program.Settings.RuleSettings, 0);
            display.InitialiseDisplayForNewGame();
            Assert.Equal(new[] { "Game", "Unseen" }, Tabs(tabs));
            display.NewGame(typeof(RecreateGameSession));
            Assert.Equal(new[] { "Game", "Bag" }, Tabs(tabs));

            display.NewGame(typeof(NullGameSession));
            Assert.Equal(new[] { "Game" }, Tabs(tabs));
            display.Dispose();
            File.Delete(GameSession.Filename());
        }

        private static string[] Tabs(TabControl tabs)
        {
            return tabs.TabPages.Cast<TabPage>().Select(page => page.Text).ToArray();
        }

        [Fact]
        public void DuplicateListSortsHighestRatingFirst()
        {
            // Ratings as DuplicateDisplay.AddMoveToList gives them: the scores, with the player's
            // entries lifted a little above equal scores.
            float[] ratings = { 12, 30, 20.9f, 20, 7, 30.81f, 20, 45, 3, 20.729f, 12, 0 };
            var allMoves = ratings.Select(rating => new BoardMoveInList { positionRating = rating }).ToList();

            new NSort.QuickSorter().Sort(allMoves);

            Assert.Equal(ratings.OrderByDescending(rating => rating), allMoves.Select(move => move.positionRating));
        }
    }
}
