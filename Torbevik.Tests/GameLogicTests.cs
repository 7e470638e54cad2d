/*
 * Plays games through GamePosition, DuplicateGame and TwoPlayerGame using seeded Random instances
 * and MaximumScorePlayer, so each run deals the same tiles and the asserted counts hold. The tests
 * cover scoring and rack refills, the end of a game and leftover-rack scoring under both rule
 * sets, challenges, exchanges, queued draws, refused plays, saving, version checks and replay from
 * minimal strings. ChallengeAnInvalidPlay builds a position that two of the tests share. Describe
 * turns a position into text, so one Equal can compare two positions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PersistentObjects;
using Torbevik.GameLogic;
using Torbevik.GameLogic.AIPlayers;
using Xunit;
using Action = Torbevik.GameLogic.Action;

namespace Torbevik.Tests
{
    public class GameLogicTests
    {
        [Fact]
        public void DuplicateGameScoresTheBestMoveAndRefillsTheRack()
        {
            Random random = new Random(1);
            DuplicateGame game = new DuplicateGame(new RuleSettings(), random);
            GamePosition position = game.CurrentGamePosition;
            // A full rack is 7 tiles, and the bag starts at 100, so 93 are left.
            Assert.Equal(7, position.Rack(0).TileSet.Total);
            Assert.Equal(100 - 7, position.Bag.Total);

            List<GameMove> moves = position.GetValidMoves().ToList();
            BoardMove best = (BoardMove)new MaximumScorePlayer().SelectMove(position, moves);
            // Any move scoring below the best will do; First throws if the rack has no such move.
            BoardMove lesser = (BoardMove)moves.First(move => move.Score < best.Score);
            // The player's move is given first and the best second; the score credited is the best
            // one, while Summary reports the lesser score out of the best.
            game.NextMove(lesser, best, random);

            Assert.Equal(best.Score, position.Scores(0));
            Assert.Equal(7, position.Rack(0).TileSet.Total);
            // On the first move every letter comes from the rack, so the refill takes
            // WordToPlay.Length tiles from the bag.
            Assert.Equal(100 - 7 - best.WordToPlay.Length, position.Bag.Total);
            Assert.Equal("Score: " + lesser.Score + " out of a possible " + best.Score, game.Summary());
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void DuplicateGameEndsOncePlayedOut(bool usRules)
        {
            Random random = new Random(3);
            RuleSettings rules = new RuleSettings();
            rules.USRules = usRules;
            DuplicateGame game = new DuplicateGame(rules, random);
            GamePosition position = game.CurrentGamePosition;
            // The cap of 100 turns stops the loop if the game never ends, so the GameOver
            // assertion fails instead of the test hanging.
            for (int turn = 0; turn < 100 && !position.GameOver; turn++)
            {
                List<GameMove> moves = position.GetValidMoves().ToList();
                BoardMove best = new MaximumScorePlayer().SelectMove(position, moves) as BoardMove;
                game.NextMove(best, best, random);
            }
            Assert.True(position.GameOver);
            // A game ends either with an empty bag or after at least six game-ending turns.
            Assert.True(position.Bag.Empty || position.GameEndingTurns >= 6);
            // The best move was played as the player's own move each turn, so the score equals the
            // possible score.
            Assert.Equal("Score: " + position.Scores(0) + " out of a possible " + position.Scores(0), game.Summary());
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ComputerPlaysATwoPlayerGameToTheEndOfTheRacks(bool usRules)
        {
            Random random = new Random(2);
            RuleSettings rules = new RuleSettings();
            rules.USRules = usRules;
            TwoPlayerGame game = new TwoPlayerGame(rules, 0);
            GamePosition position = game.CurrentGamePosition;
            // ExecuteNextMoves runs before the first action and after each one, as the game's own
            // turn sequence does.
            TwoPlayerGame.ExecuteNextMoves(random, position);
            game.SetAIPlayer(1, AIPlayerFactory.NewAIPlayer(AIPlayerSelection.MaximumScore));
            // The computer also stands in for the person in seat 0.
            AIPlayer person = new MaximumScorePlayer();
            while (!position.GameOver)
            {
                // Seat 0 has no AI player, so GetAIPlayer gives null there and the fallback plays
                // for it.
                AIPlayer player = game.GetAIPlayer(position.PlayerTurn) ?? person;
                position.ExecuteAction(player.GetAction(position));
                TwoPlayerGame.ExecuteNextMoves(random, position);
            }

            List<ScoreFromRack> rackScores = position.History.OfType<ScoreFromRack>().ToList();
            // left is the total value of the tiles in the first leftover-rack score.
            int left = rackScores[0].Tiles.Sum(tile => Rules.Value(Tiles.AsciiToTile(tile)));
            if (usRules)
            {
                // US rules give a single entry worth twice the leftover: tiles worth 5 would score
                // +10.
                Assert.Equal(new[] { 2 * left }, rackScores.Select(rackScore => rackScore.Score));
            }
            else
            {
                // Otherwise there are two entries, -left and +left, and they belong to different
                // players.
                Assert.Equal(new[] { -left, left }, rackScores.Select(rackScore => rackScore.Score));
                Assert.NotEqual(rackScores[0].PlayerNumber, rackScores[1].PlayerNumber);
            }
            for (int player = 0; player < 2; player++)
            {
                // Each player's total must equal the sum of their own history entries,
                // leftover-rack scores included.
                Assert.Equal(position.History.Where(action => action.PlayerNumber == player).Sum(action => action.Score),
                    position.Scores(player));
            }
        }

        [Fact]
        public void ChallengedInvalidPlayIsTakenOffAndItsTilesReturn()
        {
            string rackBefore;
            int bagBefore;
            GamePosition position = ChallengeAnInvalidPlay(out rackBefore, out bagBefore);

            Assert.Equal(Tile.NoTile, position.Board.GetTile(7, 7));
            Assert.Equal(Tile.NoTile, position.Board.GetTile(8, 7));
            // The rack matches its text from before the play, so both letters came back and no
            // refill was kept.
            Assert.Equal(rackBefore, position.Rack(0).TileSet.ToString());
            Assert.Equal(bagBefore, position.Bag.Total);
            Assert.Equal(0, position.Scores(0));
        }

        [Fact]
        public void ExchangedTilesGoBackIntoTheBagAfterTheNextDraw()
        {
            Random random = new Random(4);
            GamePosition position = new TwoPlayerGame(new RuleSettings(), 0).CurrentGamePosition;
            TwoPlayerGame.ExecuteNextMoves(random, position);
            // The bag is copied before the exchange, because it is compared again after the next
            // draw.
            TileSet bag = (TileSet)position.Bag.Clone();

            Exchange exchange = new Exchange();
            exchange.PlayerNumber = 0;
            // The first three characters of the rack's text are exchanged.
            exchange.ExchangeString = position.Rack(0).ToString().Substring(0, 3);
            position.ExecuteAction(exchange);
            // The exchange alone leaves the bag unchanged; the tiles only go back in later.
            Assert.Equal(bag.ToString(), position.Bag.ToString());

            TwoPlayerGame.ExecuteNextMoves(random, position);
            Draw draw = (Draw)position.History.Last();
            Assert.Equal(3, draw.DrawTiles.Total);
            // Expected bag: the copy, minus the three replacement tiles drawn, plus the three
            // exchanged ones.
            foreach (char tile in draw.DrawTiles.ToString())
            {
                bag.Remove(Tiles.AsciiToTile(tile));
            }
            bag.AddString(exchange.ExchangeString);
            Assert.Equal(bag.ToString(), position.Bag.ToString());
        }

        [Fact]
        public void DrawPastAQueuedDrawTakesOtherTiles()
        {
            GamePosition position = new TwoPlayerGame(new RuleSettings(), 0).CurrentGamePosition;
            Random random = new Random(6);
            // Draws the bag down to 14 tiles, two racks' worth.
            while (position.Bag.Total > 14)
            {
                position.Bag.Draw(random);
            }

            // From one seed, the draw past the queued one takes the other seven tiles of the bag.
            TileSet drawn = position.RandomDraw(0, new Random(7), 0).DrawTiles;
            // The same seed with an offset of 7 draws past the first queued seven; together the
            // two draws hold the whole bag.
            drawn.Add(position.RandomDraw(0, new Random(7), 7).DrawTiles);
            Assert.Equal(position.Bag.ToString(), drawn.ToString());
            // Past more than the bag can spare, the draw still fills the rack.
            Assert.Equal(7, position.RandomDraw(0, new Random(7), 10).DrawTiles.Total);
        }

        [Fact]
        public void PlayScoredWrongIsRefused()
        {
            GamePosition position = new TwoPlayerGame(new RuleSettings(), 0).CurrentGamePosition;
            TwoPlayerGame.ExecuteNextMoves(new Random(5), position);
            Action play = new MaximumScorePlayer().GetAction(position);
            // One point more than the true score.
            play.Score += 1;
            int actions = position.History.Count;

            // The refused play adds no history and leaves the centre square empty.
            Assert.Throws<GameError>(() => position.ExecuteAction(play));
            Assert.Equal(actions, position.History.Count);
            Assert.Equal(Tile.NoTile, position.Board.GetTile(7, 7));
        }

        [Fact]
        public void SavedSessionLoadsBackWithItsPositionAndHistory()
        {
            Random random = new Random(6);
            TwoPlayerGame game = new TwoPlayerGame(new RuleSettings(), 0);
            GamePosition position = game.CurrentGamePosition;
            TwoPlayerGame.ExecuteNextMoves(random, position);
            // Seat 1 gets an AI player, so the saved file has to carry it.
            game.SetAIPlayer(1, new MaximumScorePlayer());
            for (int turn = 0; turn < 3; turn++)
            {
                position.ExecuteAction(game.GetAIPlayer(1).GetAction(position));
                TwoPlayerGame.ExecuteNextMoves(random, position);
            }
            string file = Path.GetTempFileName();
            game.Save(file);

            TwoPlayerGame loaded = (TwoPlayerGame)Persistent.Load(file);
            File.Delete(file);
            // A game that was just loaded reads as unmodified.
            Assert.False(loaded.Modified);
            Assert.IsType<MaximumScorePlayer>(loaded.GetAIPlayer(1));
            Assert.Equal(Describe(position), Describe(loaded.CurrentGamePosition));
            // History is compared through ToMinimalString, the same form NewAction reads back.
            Assert.Equal(position.History.Select(action => action.ToMinimalString()),
                loaded.CurrentGamePosition.History.Select(action => action.ToMinimalString()));
        }

        [Fact]
        public void FileOfAnotherVersionIsRefused()
        {
            string file = Path.GetTempFileName();
            // The file is written while CurrentVersion returns 1 and read back while it returns 2,
            // so Load meets a version other than its own and throws.
            EarlierGame.version = 1;
            new EarlierGame().Save(file);
            EarlierGame.version = 2;

            Assert.Throws<Exception>(() => Persistent.Load(file));
            File.Delete(file);
        }

        [Fact]
        public void NewActionReadsBackWhatToMinimalStringWrote()
        {
            string rackBefore;
            int bagBefore;
            GamePosition position = ChallengeAnInvalidPlay(out rackBefore, out bagBefore);

            // A fresh two-player position with the same rules, rebuilt only from each action's
            // type name, minimal string, score and ticks.
            GamePosition readBack = new GamePosition(2, 0, position.RuleSettings);
            foreach (Action action in position.History)
            {
                readBack.ExecuteAction(Action.NewAction(action.PlayerNumber, action.GetType().Name,
                    action.ToMinimalString(), action.Score, action.TicksAtMoveTime));
            }
            Assert.Equal(Describe(position), Describe(readBack));
        }

        /// <summary>
        /// Player 0 lays two of their letters across the centre as a word the dictionary lacks, and
        /// the computer in seat 1 challenges it.
        /// </summary>
        private static GamePosition ChallengeAnInvalidPlay(out string rackBefore, out int bagBefore)
        {
            Random random = new Random(3);
            GamePosition position = new TwoPlayerGame(new RuleSettings(), 0).CurrentGamePosition;
            TwoPlayerGame.ExecuteNextMoves(random, position);
            rackBefore = position.Rack(0).TileSet.ToString();
            bagBefore = position.Bag.Total;

            // Blanks are dropped, so the word is made from letters only.
            string letters = rackBefore.Replace("?", "");
            BoardMove play = new BoardMove();
            play.PlayerNumber = 0;
            play.Horizontal = true;
            play.XPos = 7;
            play.YPos = 7;
            // Tries every ordered pair of two different rack tiles and takes the first one the
            // dictionary lacks; First throws if every pair is a word.
            play.WordToPlay = (from first in Enumerable.Range(0, letters.Length)
                               from second in Enumerable.Range(0, letters.Length)
                               where first != second
                               select "" + letters[first] + letters[second])
                              .First(word => !position.RuleSettings.Dictionary.Exists(word));
            List<WordAndScore> words;
            // The play is scored by the position itself, so it is not refused for a wrong score as
            // in PlayScoredWrongIsRefused.
            play.Score = position.Score(play, out words);
            position.ExecuteAction(play);
            TwoPlayerGame.ExecuteNextMoves(random, position);

            // With an invalid word on the board, the best response for seat 1 is a challenge,
            // which the next line asserts.
            Action challenge = new MaximumScorePlayer().GetAction(position);
            Assert.IsType<Challenge>(challenge);
            position.ExecuteAction(challenge);
            TwoPlayerGame.ExecuteNextMoves(random, position);
            return position;
        }

        /// <summary>
        /// The board, racks, bag and scores of a position, as text.
        /// </summary>
        private static string Describe(GamePosition position)
        {
            // The slashes keep one part from running into the next in the compared text.
            return position.Board.GetBoardScript() + position.Rack(0) + "/" + position.Rack(1) + "/"
                + position.Bag + "/" + position.Scores(0) + "/" + position.Scores(1);
        }

        /// <summary>
        /// Serializable so that Save can write it; the static version field sets what
        /// CurrentVersion returns for every instance.
        /// </summary>
        [Serializable]
        private class EarlierGame : TwoPlayerGame
        {
            public static int version;

            public EarlierGame() : base(new RuleSettings(), 0)
            {
            }

            public override int CurrentVersion()
            {
                return version;
            }
        }
    }
}
