/*
 * Holds the full state of a game in progress and advances it one recorded action at a time: board,
 * per-player racks, scores, clocks, the bag, whose turn it is, and the pending challenge and
 * exchange bookkeeping. ExecuteAction is the single entry point for changing state. A board move
 * is scored by Score, checked against the score the move claims, and placed by ApplyMoveToBoard,
 * which also builds the ChallengeResult that a later failed challenge replays to undo it. Tiles
 * drawn after a move or exchange arrive later as a separate Draw action, so racks hold UnknownTile
 * placeholders in between. GetValidMoves and ContinueBuild separately list every legal board move
 * for the player to move, using the dictionary tree in the rule settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using Torbevik.GameLogic.DictServices;

namespace Torbevik.GameLogic
{
    /// <summary>
    /// Implements ICloneable so callers can try actions on a copy and throw it away, and
    /// IDeserializationCallback so Validate runs after the object is deserialized.
    /// </summary>
    [Serializable]
    public class GamePositionWithoutHistory : ICloneable, IDeserializationCallback
    {
        /// <summary>
        /// The grid of placed tiles; ApplyMoveToBoard writes to it and a failed challenge clears
        /// squares from it again.
        /// </summary>
        private Board board;
        public Board Board
        {
            get { return board; }
        }

        /// <summary>
        /// One rack per player, indexed by player number; a slot holds UnknownTile while it waits
        /// for a Draw and NoTile once it cannot be refilled.
        /// </summary>
        private Rack[] racks;
        /// <summary>
        /// Running totals per player, including rack scores, time penalties and the negative score
        /// of a withdrawn move.
        /// </summary>
        private int[] scores;
        /// <summary>
        /// The portion of each player's score that came from TimePenalty actions, kept apart from
        /// the main total.
        /// </summary>
        private int[] timePenalties;
        /// <summary>
        /// Remaining clock time per player in DateTime ticks, starting at RuleSettings.TimeOnClock
        /// and reduced each time that player's turn ends.
        /// </summary>
        private long[] ticksOnClock;
        /// <summary>
        /// The number of the player who forfeited, or -1 while nobody has.
        /// </summary>
        private int resigned;
        /// <summary>
        /// Timestamp of the last action that ended a turn; 0 means no action has set it yet, and
        /// the first action sets it.
        /// </summary>
        private long ticksAtLastMove;
        private Bag bag;
        /// <summary>
        /// Tiles handed in by an Exchange and held out of the bag until the next Draw has been
        /// applied.
        /// </summary>
        private TileSet tilesToExchange;
        /// <summary>
        /// Index of the player to move, wrapping from numberPlayers - 1 back to 0.
        /// </summary>
        private int playerTurn;
        private int numberPlayers;
        private int startingPlayer;
        /// <summary>
        /// Counts passes and withdrawn moves since the last board move; a board move resets it to 0
        /// and so, outside US rules, does an exchange, and it lets ScoreFromRack end the game once
        /// it reaches 6.
        /// </summary>
        private int gameEndingTurns;
        private bool gameOver;
        /// <summary>
        /// Incremented once for every action given to ExecuteAction, comments and spectator events
        /// included.
        /// </summary>
        private int numberActions;
        /// <summary>
        /// Set only when a challenge result shows the challenged word was acceptable; every other
        /// non-spectator action clears it.
        /// </summary>
        private bool lastTurnAllowableChallenge;

        /// <summary>
        /// Per-player accessors index the arrays directly, so a number outside 0 to NumberPlayers -
        /// 1 throws IndexOutOfRangeException.
        /// </summary>
        public Rack Rack(int number)
        {
            return racks[number];
        }

        public int Scores(int number)
        {
            return scores[number];
        }

        public int TimePenalties(int number)
        {
            return timePenalties[number];
        }

        public long TicksOnClock(int number)
        {
            return ticksOnClock[number];
        }

        public int Resigned
        {
            get { return resigned; }
        }

        public long TicksAtLastMove
        {
            get { return ticksAtLastMove; }
        }

        public Bag Bag
        {
            get { return bag; }
        }

        public int PlayerTurn
        {
            get { return playerTurn; }
        }

        public int NumberPlayers
        {
            get { return numberPlayers; }
        }

        public int StartingPlayer
        {
            get { return startingPlayer; }
        }

        public int GameEndingTurns
        {
            get { return gameEndingTurns; }
        }

        public bool GameOver
        {
            get { return gameOver; }
        }

        public int NumberActions
        {
            get { return numberActions; }
        }

        /// <summary>
        /// Scores a board move against the current board without changing anything, filling words
        /// with each word formed (cross words first, main word last). Returns -1 when the action is
        /// not a BoardMove or the move neither touches an existing tile nor covers the centre
        /// square, and throws if no new tile is placed or a placed letter differs from the tile
        /// already on that square.
        /// </summary>
        public int Score(Action action, out List<WordAndScore> words)
        {
            words = new List<WordAndScore>();
            bool validMove = false;
            bool foundCentreSquare = false;
            int totalScore = 0;

            BoardMove boardMove = null;
            // A direct cast throws for any action that is not a BoardMove; the empty catch
            // swallows that and leaves boardMove null, which leads to the -1 result.
            try
            {
                boardMove = (BoardMove) action;
            }
            catch { }

            if (boardMove != null)
            {
                // Premium squares count only for newly placed tiles: primaryWordMultiplier
                // accumulates word multipliers across the play, and primaryWordScore sums letter
                // values with letter multipliers applied.
                int primaryWordMultiplier = 1;
                int primaryWordScore = 0;
                int tilesPlayed = 0;

                // The step along the main word; the cross-word helpers are passed the same pair
                // and swap it internally to walk perpendicular.
                int xInc;
                int yInc;

                // Horizontal scores wordDx=1, wordDy=0, secondary words have wordDx=0 wordDy=1
                if (boardMove.Horizontal == true)
                {
                    xInc = 1;
                    yInc = 0;
                }
                else
                {
                    xInc = 0;
                    yInc = 1;
                }

                int xPos = boardMove.XPos;
                int yPos = boardMove.YPos;

                for (int i = 0; i < boardMove.WordToPlay.Length; i++)
                {
                    // Each character of WordToPlay corresponds to one square, whether it is newly
                    // placed or already on the board.
                    Tile alreadyOnBoardTile = board.GetTile(xPos, yPos);
                    Tile playing = Tiles.AsciiToTile(boardMove.WordToPlay[i]);
                    int tileValue = Rules.Value(playing);

                    // Only an empty square means a tile comes from the rack, so only those squares
                    // use premiums and count toward tilesPlayed.
                    if (alreadyOnBoardTile == Tile.NoTile)
                    {
                        int letterMultiplier;
                        int wordMultiplier;
                        GetGridSquareMultipliers(xPos, yPos, out letterMultiplier, out wordMultiplier);

                        // check if we've played the centre square
                        if (xPos == Rules.CentreSquare && yPos == Rules.CentreSquare)
                        {
                            foundCentreSquare = true;
                        }

                        // Get secondary word score.  If there are no adjoining tiles the answer is -1
                        int secondaryWordScore = ScoreSecondaryWord(xInc, yInc, xPos, yPos);
                        // A cross word exists only if some tile sits next to this square across
                        // the main direction, which also makes the move connected.
                        if (secondaryWordScore != -1)
                        {
                            WordAndScore wordAndScore;
                            wordAndScore.word = DiscoverSecondaryWord(xInc, yInc, xPos, yPos, playing);
                            // The new tile's letter premium and the square's word multiplier apply
                            // to the whole cross word; for example a value-3 tile on a
                            // double-letter square next to tiles worth 5 gives (3 * 2 + 5) * 1 =
                            // 11.
                            wordAndScore.score = (tileValue * letterMultiplier + secondaryWordScore) * wordMultiplier;
                            words.Add(wordAndScore);

                            validMove = true;
                            totalScore += wordAndScore.score;
                        }

                        // The word multiplier is multiplied in rather than added, so two
                        // double-word squares give 2 * 2 = 4.
                        primaryWordMultiplier *= wordMultiplier;
                        primaryWordScore += tileValue * letterMultiplier;
                        tilesPlayed++;
                    }
                    else
                    {
                        // An occupied square must already hold the very tile being played; an
                        // existing tile counts at face value with no premium, and using it makes
                        // the move connected.
                        if (alreadyOnBoardTile != playing)
                            throw new GameError("Tried to score move that overwrote existing tiles");

                        validMove = true;
                        primaryWordScore += tileValue;
                    }


                    xPos += xInc;
                    yPos += yInc;
                }

                // move had to involve a played tile
                if (tilesPlayed == 0)
                    throw new Exception("No unique tiles played");

                // Get total score

                WordAndScore wordScore;

                // The main word is reported in upper case after the cross words, and its score is
                // the summed letter values times the product of word multipliers.
                wordScore.word = boardMove.WordToPlay.ToUpper();
                wordScore.score = primaryWordMultiplier * primaryWordScore;
                words.Add(wordScore);
                
                // Placing a full rack's worth of new tiles (Rules.RackSize) adds Rules.Bonus on
                // top of all word scores.
                totalScore += wordScore.score;


                // check for all seven tiles played
                if (tilesPlayed == Rules.RackSize)
                    totalScore += Rules.Bonus;
            }

            // move was valid i.e. primary word was correct or we played the centre square etc

            if (validMove || foundCentreSquare)
            {
                // The total is only returned for a connected move; a first move that covers the
                // centre square also qualifies.
                return totalScore;
            }
            // -1 marks a disconnected play or a non-board action; ExecuteAction then sees a
            // mismatch against any claimed score and rejects the move.
            return -1;
        }

        /// <summary>
        /// Maps the premium rule of one square to its two multipliers; a square carries at most one
        /// premium, so at least one of the outputs is always 1.
        /// </summary>
        private static void GetGridSquareMultipliers(int x, int y, out int letterMultiplier, out int wordMultiplier)
        {
            GridSquareRule gridSquareRule = Rules.GetGridSquareRule(x, y);
            if (gridSquareRule == GridSquareRule.DbLet)
                letterMultiplier = 2;
            else if (gridSquareRule == GridSquareRule.TriLet)
                letterMultiplier = 3;
            else
                letterMultiplier = 1;

            if (gridSquareRule == GridSquareRule.DbWd)
                wordMultiplier = 2;
            else if (gridSquareRule == GridSquareRule.TriWd)
                wordMultiplier = 3;
            else
                wordMultiplier = 1;
        }



        /// <summary>
        /// Builds the cross word through (x, y) as if insertedTile were placed there, walking
        /// perpendicular to the main direction (dy, dx) in both directions until the edge or an
        /// empty square.
        /// </summary>
        private string DiscoverSecondaryWord(int dx, int dy, int x, int y, Tile insertedTile)
        {
            StringBuilder words = new StringBuilder();

            int xFind = x;
            int yFind = y;

            // Go backwards as far as possible

            while (true)
            {
                // Stepping back is perpendicular: for a horizontal main word (dx 1, dy 0) only y
                // decreases, so the walk goes up the column.
                xFind -= dy;
                yFind -= dx;
                // Coordinates move one square at a time, so checking only for -1 is enough to
                // detect the left or top edge.
                if ((xFind == -1) || (yFind == -1))
                    break;
                Tile tile = board.GetTile(xFind, yFind);
                if (tile == Tile.NoTile)
                    break;
                // Letters found going back are inserted at the front so the string reads in board
                // order.
                words.Insert(0, Tiles.TileToAscii(tile));
            }

            // add in inserted tile

            words.Append(Tiles.TileToAscii(insertedTile));

            // Go forwards as far as possible

            xFind = x;
            yFind = y;
            while (true)
            {
                xFind += dy;
                yFind += dx;
                // Going forward, reaching Rules.BoardSize on either axis marks the right or bottom
                // edge.
                if ((xFind == Rules.BoardSize) || (yFind == Rules.BoardSize))
                    break;
                Tile tile = board.GetTile(xFind, yFind);
                if (tile == Tile.NoTile)
                    break;
                words.Append(Tiles.TileToAscii(tile));
            }
            return words.ToString();
        }

        /// <summary>
        /// Sums the face values of tiles touching (x, y) across the main direction, with no
        /// premiums since those squares are already occupied, and leaves out the tile at (x, y)
        /// itself; callers add that tile with its premiums. Tiles worth 1 and 2 above and 4 below
        /// give 7.
        /// </summary>
        private int ScoreSecondaryWord(int dx, int dy, int x, int y)
        {
            int score = 0;
            bool foundSomeSquares = false;

            int xFind = x;
            int yFind = y;

            // Go backwards as far as possible

            while (true)
            {
                xFind -= dy;
                yFind -= dx;
                if ((xFind == -1) || (yFind == -1))
                    break;
                Tile tile = board.GetTile(xFind, yFind);
                if (tile == Tile.NoTile)
                    break;
                // foundSomeSquares rather than the sum decides the result, so a cross word of
                // zero-valued tiles returns 0 instead of the no-neighbours value -1.
                foundSomeSquares = true;
                score += Rules.Value(tile);
            }

            // go forwards from new position

            xFind = x;
            yFind = y;
            while (true)
            {
                xFind += dy;
                yFind += dx;
                if ((xFind == Rules.BoardSize) || (yFind == Rules.BoardSize))
                    break;
                Tile tile = board.GetTile(xFind, yFind);
                if (tile == Tile.NoTile)
                    break;
                foundSomeSquares = true;
                score += Rules.Value(tile);
            }
            // -1 tells callers that placing a tile here forms no cross word at all.
            if (foundSomeSquares)
                return score;
            return -1;
        }



        /// <summary>
        /// Lets callers see that the last challenge upheld the word, which the code comment on the
        /// challenge branch describes as the opponent being able to undo the challenge.
        /// </summary>
        public bool LastTurnAllowableChallenge
        {
            get { return lastTurnAllowableChallenge; }
        }

        /// <summary>
        /// Names of players currently watching; a name can appear at most once because joining
        /// twice throws.
        /// </summary>
        private List<String> spectators = new List<String>();

        public List<String> Spectators
        {
            get { return spectators; }
        }


        /// <summary>
        /// Applies one action to this position, validating it on the way, and throws GameError or
        /// Exception if it is out of turn, out of order or inconsistent with the current state.
        /// Comments and spectator events return early and do not touch game state or the clock;
        /// every other kind goes through a chain of type tests, and only actions that set
        /// incPlayerTurn end the turn and charge the clock.
        /// </summary>
        public virtual void ExecuteAction(Action action)
        {
            // Counted before any type test, so even a comment or a rejected action raises
            // NumberActions.
            numberActions++;

            // Comment and spectator actions are handled before the game-over check, so they are
            // still accepted after the game has ended.
            if (action is Comment)
            {
                return;

            }
            // The spectator list is kept exact: joining twice or leaving without having joined
            // both throw.
            if (action is SpectatorJoined)
            {
                SpectatorJoined sj = (SpectatorJoined)action;
                if (spectators.Contains(sj.Player) == true)
                    throw new Exception("Spectator joined twice");
                spectators.Add(sj.Player);
                return;

            }
            if (action is SpectatorLeft)
            {
                SpectatorLeft sl = (SpectatorLeft)action;
                if (spectators.Contains(sl.Player) == false)
                    throw new Exception("Spectator left that wasn't watching");
                spectators.Remove(sl.Player);
                return;
            }
            
            

            // Only board moves, exchanges, passes and, in void challenge mode, a withdrawn play
            // set this; penalties, challenges, draws and rack scores leave the turn and the clock
            // where they are.
            bool incPlayerTurn = false;
            if (GameOver == true)
                throw new Exception("Tried to execute move after game over");

            // Cleared before every game action, so the flag survives only until the next one.
            lastTurnAllowableChallenge = false;
            if (action is ScoreFromRack)
            {
                // to end the game the game ending turns must exceed 6 and the bag must be empty, then 
                // one player scores the extra once their rack is played out

                ScoreFromRack scoreRack = action as ScoreFromRack;

                // Unless at least six game-ending turns have passed, the bag must be empty and at
                // least one of racks 0 and 1 must be empty before rack scores may be awarded.
                if (GameEndingTurns < 6 && Bag.Empty == false)
                    throw new Exception("Tried to end game but bag not empty");
                if (GameEndingTurns < 6 && Rack(0).TileSet.Total != 0 && Rack(1).TileSet.Total != 0)
                    throw new Exception("Tried to end but neither player had empty rack");

                // Each ScoreFromRack adds its score to the named player; under US rules the first
                // award ends the game, otherwise two awards are needed.
                scores[scoreRack.PlayerNumber] += scoreRack.Score;
                rackScoresAwarded++;
                if (ruleSettings.USRules == true)
                {
                    if (rackScoresAwarded == 1)
                        gameOver = true;
                }
                else
                {
                    if (rackScoresAwarded == 2)
                        gameOver = true;
                }
            }
            else
            {
                if (action is ScoreFromRack)
                    throw new GameError("Not expecting score from rack now");

                // A penalty changes both the main score and the separate penalty tally by the same
                // signed amount, and does not end the turn.
                if (action is TimePenalty)
                {
                    // a time penalty can be applied at any time but is always BEFORE other moves
                    scores[action.PlayerNumber] += action.Score;
                    timePenalties[action.PlayerNumber] += action.Score;
                }
                else
                {
                    // should be a human player making a move then

                    if (action is Challenge)
                    {
                        // The challenge comes from the player whose turn it now is, that is the
                        // opponent of the player who just moved, since the board move already
                        // advanced the turn.
                        if (action.PlayerNumber != playerTurn)
                            throw new GameError("Player played out of turn");
                        // lastPlayedWords is filled by Score when a board move is executed and
                        // cleared by most other actions, so a challenge must directly follow a
                        // board move.
                        if (lastPlayedWords == null)
                            throw new Exception("No last played words");

                        // Only the words are copied; challengedWords being non-null is what later
                        // allows a ChallengeResult.
                        challengedWords = new List<string>();
                        foreach (WordAndScore playedWord in lastPlayedWords)
                            challengedWords.Add(playedWord.word);
                    }
                    else if (action is Draw)
                    {
                        // A Draw does not check whose turn it is; it fills UnknownTile
                        // placeholders on the named player's rack with the given tiles and takes
                        // them from the bag.
                        Draw draw = (Draw) action;
                        string drawTilesString = draw.DrawTiles.ToString();
                        // Recording the drawn string on the pending undo lets a failed challenge
                        // put exactly these tiles back in the bag.
                        if (challengeResultIfInvalid != null)
                            challengeResultIfInvalid.DrawnTiles = drawTilesString;
                        foreach (char drawTileAscii in drawTilesString)
                        {
                            Tile drawTile = Tiles.AsciiToTile(drawTileAscii);
                            bag.Remove((int) drawTile);
                            racks[action.PlayerNumber].ReplaceTile(Tile.UnknownTile, drawTile);
                        }
                        // Exchanged tiles return to the bag only after the replacement draw, so
                        // they cannot be drawn straight back; the holding set is then replaced
                        // with an empty one.
                        if (tilesToExchange != null)
                            bag.Add(tilesToExchange);
                        tilesToExchange = new TileSet();
                    }
                    else
                    {
                        // challenge result

                        if (action is ChallengeResult)
                        {
                            // Requires a preceding Challenge, which set challengedWords.
                            ChallengeResult challengeResult = action as ChallengeResult;
                            if (challengedWords == null)
                                throw new Exception("Not expecting a challenge result");

                            // Empty PlayTiles means the challenged play stands; a non-empty value
                            // replays the undo data that ApplyMoveToBoard recorded for the move.
                            if (String.IsNullOrEmpty(challengeResult.PlayTiles) == true)
                            {
                                // word was ok, opponent can undo challenge

                                lastTurnAllowableChallenge = true;
                            }
                            else
                            {
                                // word was bad, remove play and score, return letters drawn to bag

                                scores[challengeResult.PlayerNumber] += challengeResult.Score;
                                // Score here is the negative of the move's score, as set by
                                // ApplyMoveToBoard. Tiles drawn after the bad move are turned back
                                // into UnknownTile on the rack and returned to the bag; if the
                                // rack no longer holds one of them, a GameError is thrown.
                                if (String.IsNullOrEmpty(challengeResult.DrawnTiles) == false)
                                {
                                    foreach (char drawAscii in challengeResult.DrawnTiles)
                                    {
                                        Tile draw = Tiles.AsciiToTile(drawAscii);

                                        bool ret = racks[action.PlayerNumber].ReplaceTile(draw, Tile.UnknownTile);
                                        if (ret == false)
                                            throw new GameError(
                                                "Problem returning a tile in challenge result");
                                        bag.Add((int) draw);
                                    }
                                }

                                int xInc;
                                int yInc;

                                if (challengeResult.Horizontal == true)
                                {
                                    xInc = 1;
                                    yInc = 0;
                                }
                                else
                                {
                                    xInc = 0;
                                    yInc = 1;
                                }
                                int xPos = challengeResult.XPos;
                                int yPos = challengeResult.YPos;

                                // PlayTiles has one character per square of the word, with '_'
                                // where the tile was already on the board; for example CAT played
                                // through an existing A is stored as C_T, so only C and T are
                                // lifted.
                                for (int i = 0; i < challengeResult.PlayTiles.Length; i++)
                                {
                                    Tile playedTile = board.GetTile(xPos, yPos);
                                    char asciiTile = challengeResult.PlayTiles[i];
                                    Tile playTile = Tiles.AsciiToTile(asciiTile);

                                    if (playedTile == Tile.NoTile)
                                        throw new GameError("Problem removing challenged move");
                                    // A lifted tile goes back into a rack slot holding
                                    // UnknownTile, or failing that one holding NoTile, in its
                                    // general blank form so a played blank returns as a blank.
                                    if (asciiTile != '_')
                                    {
                                        bool ret =
                                            racks[action.PlayerNumber].ReplaceTile(Tile.UnknownTile,
                                                Tiles.GeneralBlankVersion(playTile));
                                        if (!ret)
                                            ret =
                                                racks[action.PlayerNumber].ReplaceTile(Tile.NoTile,
                                                    Tiles.GeneralBlankVersion(playTile));
                                        if (!ret)
                                            throw new GameError("Could not remove move");

                                        // Writing a NoTile TileInGrid empties the square so the
                                        // board matches the position before the move.
                                        TileInGrid tileInGrid = new TileInGrid();
                                        tileInGrid.justPlayed = false;
                                        tileInGrid.playedTileCode = PlayedTileCode.NotApplicable;
                                        tileInGrid.tileCode = Tile.NoTile;
                                        board.SetTileInGrid(tileInGrid, xPos, yPos);
                                    }
                                    xPos += xInc;
                                    yPos += yInc;
                                }

                                // A withdrawn move counts toward the game-ending turn count in the
                                // same way as a pass.
                                gameEndingTurns++; // don't count invalid moves
                                
                                // This would be a pass from the point of view of the current player.
                                // His opponent must challenge/pass/exchange next.

                                if (ruleSettings.ChallengeMode ==  ChallengeMode.VoidChallenge )
                                    incPlayerTurn = true;
                            }
                            
                            // Both lists are cleared whatever the outcome, so the same play cannot
                            // be challenged twice.
                            challengedWords = null;
                            lastPlayedWords = null;
                        }
                        else
                        {
                            // A forfeit ends the game and records the forfeiting player; since
                            // gameOver is now set, the turn does not advance below.
                            if (action is Forfeit)
                            {
                                gameOver = true;
                                resigned = action.PlayerNumber;
                            }
                            else
                            {
                                if (action.PlayerNumber != playerTurn)
                                    throw new GameError("Player played out of turn");
                            }
                            // Cleared here so that only a board move, through Score below, leaves
                            // words open to challenge.
                            lastPlayedWords = null;

                            BoardMove boardMove = action as BoardMove;

                            if (boardMove != null)
                            {
                                // A real board move resets the game-ending count, which blocks
                                // ScoreFromRack until the rack or bag conditions hold again.
                                gameEndingTurns = 0; // reset counter if we did a move
                                // The server-side score must equal the score the move claims; a
                                // disconnected move scores -1 and so always fails this check.
                                int totalPointsScored = Score(boardMove, out lastPlayedWords);
                                if (totalPointsScored != boardMove.Score)
                                    throw new GameError("Move was not scored correctly.");
                                scores[boardMove.PlayerNumber] += totalPointsScored; // points for playing!
                                // The live position is changed here (previewMode false), so new
                                // tiles are marked as just played and the rack is refilled with
                                // UnknownTile placeholders; the returned undo record goes into the
                                // challengeResultIfInvalid field.
                                ApplyMoveToBoard(boardMove, false, out challengeResultIfInvalid);
                            }
                            else
                            {
                                if (action is Exchange)
                                {
                                    Exchange exchange = action as Exchange;
                                    // An exchange needs at least Rules.RackSize tiles in the bag,
                                    // as CanExchange checks.
                                    if (CanExchange == false)
                                        throw new GameError(
                                            "Cannot exchange with less than seven tiles in the bag");
                                    // Outside US rules an exchange resets the game-ending count
                                    // like a board move; under US rules it leaves the count
                                    // unchanged.
                                    if (ruleSettings.USRules == false)
                                        gameEndingTurns = 0; // reset counter if not in US rules
                                    if (action.PlayerNumber != playerTurn)
                                        throw new GameError("Player played out of turn");

                                    // we need the tiles exchanged to be put back on the bag immediately,
                                    // but we dare not do it right now because exchanges are validated
                                    // onto a newly cloned position and the client is looking at the current
                                    // position (basically we would screw up the clients view and swap
                                    // different tiles) so instead we put them in a holding place
                                    // (tilesToExchange) and add them to bag next move - see Draw above.

                                    foreach (char asciiTile in exchange.ExchangeString)
                                    {
                                        Tile playTile = Tiles.AsciiToTile(asciiTile);
                                        // Each exchanged tile becomes an UnknownTile slot waiting
                                        // for the next Draw; a tile not on the rack throws.
                                        bool ret =
                                            racks[action.PlayerNumber].ReplaceTile(playTile, Tile.UnknownTile);
                                        if (!ret)
                                            throw new GameError(
                                                "Exchange tried to exchange tile not on rack");

                                        // save tiles exchanged so we can put them back on the bag after the next
                                        // draw takes place.

                                        tilesToExchange.Add((int) playTile);
                                    }
                                }
                                else
                                {
                                    // Any other action kind leaves the count alone; only a Pass
                                    // adds to it.
                                    Pass pass = action as Pass;
                                    if (pass != null)
                                        gameEndingTurns++;
                                }
                            }
                            // Board moves, exchanges and passes all end the turn unless a forfeit
                            // just ended the game.
                            if (gameOver == false)
                            {
                                incPlayerTurn = true; // move to next player
                            }
                        }
                    }
                }
            }

            {
                // reset the clock etc for the next player (move on whether we played we passed or exchanged)

                if (incPlayerTurn == true)
                {
                    // Clock bookkeeping only runs when the game has a time limit; with zero ticks
                    // per player the clocks are never touched.
                    if (ruleSettings.TimeOnClock.Ticks != 0)
                    {
                        // The time since the previous turn-ending action is charged to the player
                        // who acted; for example ticksAtLastMove 1000 and an action stamped 1500
                        // take 500 ticks off that player's clock.
                        long usedTicks = action.TicksAtMoveTime - ticksAtLastMove;
                        ticksOnClock[action.PlayerNumber] -= usedTicks;
                        // Timestamps must never go backwards; the deduction is made before this
                        // check.
                        if (ticksAtLastMove > action.TicksAtMoveTime)
                            throw new Exception("Events appeared out of time order");
                        ticksAtLastMove = action.TicksAtMoveTime;
                    }

                    // The turn passes cyclically: with two players, 1 goes to 0.
                    playerTurn++;
                    if (playerTurn == numberPlayers)
                        playerTurn = 0;
                }
                // The first action seen after construction sets the clock's reference point, even
                // if it did not end a turn.
                if (ticksAtLastMove == 0)
                    ticksAtLastMove = action.TicksAtMoveTime;
            }
        }

        /// <summary>
        /// Words of the last play as copied by a Challenge; non-null means a ChallengeResult is
        /// expected next.
        /// </summary>
        private List<string> challengedWords;

        public List<string> ChallengedWords
        {
            get { return challengedWords; }
        }

        /// <summary>
        /// Words and scores from the last executed board move, filled by Score; a Challenge needs
        /// this to be non-null.
        /// </summary>
        private List<WordAndScore> lastPlayedWords;

        public List<WordAndScore> LastPlayedWords
        {
            get { return lastPlayedWords; }
        }

        /// <summary>
        /// Undo record for the last executed board move, created by ApplyMoveToBoard; a later Draw
        /// adds its drawn tiles to it.
        /// </summary>
        private ChallengeResult challengeResultIfInvalid;
        private BoardMove lastBoardMove;
        private RuleSettings ruleSettings;
        /// <summary>
        /// Counts ScoreFromRack actions so the game ends after one award under US rules and after
        /// two otherwise.
        /// </summary>
        private int rackScoresAwarded;

        /// <summary>
        /// The setter lets outside code replace the pending undo record directly.
        /// </summary>
        public ChallengeResult ChallengeResultIfInvalid
        {
            get { return challengeResultIfInvalid; }
            set { challengeResultIfInvalid = value; }
        }

        public BoardMove LastBoardMove
        {
            get { return lastBoardMove; }
            set { lastBoardMove = value; }
        }

        /// <summary>
        /// Applies the actions in list order and stops at the first one that throws, leaving the
        /// earlier ones applied.
        /// </summary>
        public void ExecuteAction(List<Action> actions)
        {
            foreach (Action action in actions)
                ExecuteAction(action);
        }

        /* board and racks represent the current situation adopted if the move is applied.  Needs to be applied to
         * a cloned board which may be discarded.
         * challengeResultIfInvalid returns the actions needed to undo this move if it is later discovered to be
         * invalid.
         */

        public void ApplyMoveToBoard(GameMove gameMove, bool previewMode, out ChallengeResult challengeResultIfInvalid)
        {
            // A new undo record is made even for non-board moves; for those it keeps its default
            // values.
            challengeResultIfInvalid = new ChallengeResult();
            // Just-played marks from the previous move are cleared first, so only this move's
            // tiles end up marked.
            board.ResetJustPlayedCode();

            BoardMove boardMove = gameMove as BoardMove;
            if (boardMove != null)
            {
                challengeResultIfInvalid.Horizontal = boardMove.Horizontal;
                challengeResultIfInvalid.XPos = boardMove.XPos;
                challengeResultIfInvalid.YPos = boardMove.YPos;
                challengeResultIfInvalid.PlayerNumber = boardMove.PlayerNumber;
                // The undo score is the move's claimed score negated, so adding it in a
                // ChallengeResult removes exactly what was awarded.
                challengeResultIfInvalid.Score = -1 * boardMove.Score;
                challengeResultIfInvalid.PlayTiles = "";

                // A local count, decremented per placed tile, decides which rack slots expect a
                // refill without changing the real bag; with 2 tiles left and 3 placed, two slots
                // get UnknownTile and one gets NoTile.
                int numberTilesInBag = bag.Total;

                int xInc;
                int yInc;
                if (boardMove.Horizontal == true)
                {
                    xInc = 1;
                    yInc = 0;
                }
                else
                {
                    xInc = 0;
                    yInc = 1;
                }
                int xPos = boardMove.XPos;
                int yPos = boardMove.YPos;

                for (int i = 0; i < boardMove.WordToPlay.Length; i++)
                {
                    // find if we're overwriting existing tile
                    Tile existingTile = board.GetTile(xPos, yPos);
                    char asciiTile = boardMove.WordToPlay[i];
                    Tile playingTile = Tiles.AsciiToTile(asciiTile);
                    // Only empty squares take a tile from the rack; an occupied square must
                    // already hold the same tile or the move throws.
                    if (existingTile == Tile.NoTile)
                    {
                        Tile drawTile;
                        // In preview mode slots are simply emptied and tiles are not credited to a
                        // player, since no draw will follow.
                        if (previewMode == true)
                        {
                            drawTile = Tile.NoTile;
                        }
                        else
                        {
                            if (numberTilesInBag > 0)
                            {
                                // we will only draw an unknown tile when we are told which one later
                                drawTile = Tile.UnknownTile;
                                numberTilesInBag--;
                            }
                            else
                            {
                                drawTile = Tile.NoTile;
                            }
                        }

                        // The rack of playerTurn is used, not the move's PlayerNumber; a blank on
                        // the board is looked up on the rack in its general blank form, and a tile
                        // not on the rack throws.
                        bool ret =
                            racks[playerTurn].ReplaceTile(Tiles.GeneralBlankVersion(playingTile), drawTile);
                        if (ret == false)
                            throw new GameError("Could not apply move");

                        // A placed tile records which player placed it, by casting the player
                        // index to PlayedTileCode, and is marked as just played.
                        TileInGrid tileInGrid;
                        tileInGrid.tileCode = playingTile;
                        if (previewMode == false)
                        {
                            tileInGrid.playedTileCode = (PlayedTileCode) playerTurn;
                            tileInGrid.justPlayed = true;
                        }
                        else
                        {
                            tileInGrid.playedTileCode = PlayedTileCode.NotApplicable;
                            tileInGrid.justPlayed = false;
                        }
                        board.SetTileInGrid(tileInGrid, xPos, yPos);
                        // Placed letters are appended as played and existing ones as '_', so the
                        // undo string has the same length as WordToPlay.
                        challengeResultIfInvalid.PlayTiles += asciiTile;
                    }
                    else
                    {
                        if (existingTile != playingTile)
                            throw new GameError("Tried to overwrite existing game tile with different tile");
                        challengeResultIfInvalid.PlayTiles += "_";
                    }

                    xPos += xInc;
                    yPos += yInc;
                }
            }
            else
            {
                // For an exchange the handed-in tiles are removed outright (NoTile) with no
                // placeholder, whatever the preview flag.
                Exchange exchange = gameMove as Exchange;
                if (exchange != null)
                {
                    foreach (char asciiTile in exchange.ExchangeString)
                    {
                        Tile playTile = Tiles.AsciiToTile(asciiTile);

                        bool ret =
                            racks[playerTurn].ReplaceTile(Tiles.GeneralBlankVersion(playTile), Tile.NoTile);
                        if (ret == false)
                            throw new GameError("Could not apply move");
                    }
                }
            }
            // The rack is sorted after every change this method makes.
            racks[playerTurn].Sort();
        }



        /// <summary>
        /// True when the bag holds at least a full rack of tiles.
        /// </summary>
        public bool CanExchange
        {
            get { return bag.Total >= Rules.RackSize; }
        }

        /// <summary>
        /// Returns -1 while the game is still running or on a tie; otherwise the winning player
        /// among players 0 and 1.
        /// </summary>
        public int GetWinner()
        {
            if (gameOver == false)
                return -1;

            // After a forfeit the other player wins regardless of score: 1 - 0 = 1 and 1 - 1 = 0.
            if (Resigned != -1)
                return 1 - Resigned;

            if (Scores(0) > Scores(1))
                return 0;

            if (Scores(1) > Scores(0))
                return 1;

            return -1;
        }

        /// <summary>
        /// Starts an empty game: empty board, racks and bag objects, zero scores, every clock set
        /// to the rule's time allowance, and initialPlayer both to move and recorded as the
        /// starter.
        /// </summary>
        public GamePositionWithoutHistory(int _numberPlayers, int initialPlayer, RuleSettings _ruleSettings)
        {
            ruleSettings = _ruleSettings;
            numberPlayers = _numberPlayers;
            startingPlayer = initialPlayer;
            playerTurn = initialPlayer;
            numberActions = 0;

            board = new Board();
            ticksOnClock = new long[numberPlayers];
            racks = new Rack[numberPlayers];
            scores = new int[numberPlayers];
            timePenalties = new int[numberPlayers];
            // -1 means nobody has forfeited; GetWinner relies on this value.
            resigned = -1;
            for (int i = 0; i < numberPlayers; i++)
            {
                racks[i] = new Rack();
                scores[i] = 0;
                ticksOnClock[i] = ruleSettings.TimeOnClock.Ticks;
            }
            bag = new Bag();
            tilesToExchange = new TileSet();
            gameEndingTurns = 0;
            gameOver = false;
            challengedWords = null;
            rackScoresAwarded = 0;
        }

        public RuleSettings RuleSettings
        {
            get { return ruleSettings; }
        }

        /// <summary>
        /// Same as the three-argument overload with offset 0, that is a draw straight from the
        /// current bag.
        /// </summary>
        public Draw RandomDraw(int playerNumber, Random random)
        {
            return RandomDraw(playerNumber, random, 0);
        }

        /// <summary>
        /// Draws random tiles for every UnknownTile slot on the player's rack from a copy of the
        /// bag; the real bag changes only when the Draw is executed. A positive offset first takes
        /// out that many random tiles, so the draw skips past tiles a queued draw will take; the
        /// skipping stops once only a full rack's worth is left, so the draw can always be made.
        /// </summary>
        public Draw RandomDraw(int playerNumber, Random random, int offset)
        {
            // offset is needed if we already have a queued draw and need to look past it to the
            // next one!

            Draw randomDraw = new Draw();
            // The draw is built against a clone, so the real bag and rack stay unchanged until the
            // Draw is executed.
            randomDraw.PlayerNumber = playerNumber;
            Bag possibleRemainingBag = (Bag) bag.Clone();

            // Each skip draws and discards a random tile, stopping early at Rules.RackSize tiles;
            // with 9 tiles, an offset of 3 and a rack size of 7, only 2 tiles are skipped.
            for (; offset > 0 && possibleRemainingBag.Total > Rules.RackSize; offset--)
                possibleRemainingBag.Draw(random);

            Rack rack = racks[playerNumber];

            // Only rack slots holding UnknownTile get a tile, so the draw size equals the number
            // of placeholders left by the last move or exchange.
            for (int i = 0; i < Rules.RackSize; i++)
            {
                if (rack.GetTile(i) == Tile.UnknownTile)
                {
                    Tile drawTile = possibleRemainingBag.RandomTile(random);
                    randomDraw.DrawTiles.Add((int) drawTile);
                    // Removing each chosen tile from the copy stops the same tile being chosen
                    // twice.
                    possibleRemainingBag.Remove((int) drawTile);
                }
            }
            return randomDraw;
        }

        /// <summary>
        /// Produces a copy whose game state can be changed independently, so an action can be tried
        /// on the copy without touching this position.
        /// </summary>
        public object Clone()
        {
            // MemberwiseClone copies value fields and shares reference fields; CloneElements then
            // gives the copy its own containers.
            GamePositionWithoutHistory copy = (GamePositionWithoutHistory) MemberwiseClone();
            CloneElements(copy);
            return copy;
        }

        /// <summary>
        /// Replaces bag, board, racks, score arrays, clocks, exchange set and spectator list on the
        /// copy with copies. Fields not listed here, such as ruleSettings, lastPlayedWords,
        /// challengedWords and challengeResultIfInvalid, keep pointing at the same objects as this
        /// position.
        /// </summary>
        protected void CloneElements(GamePositionWithoutHistory copy)
        {
            copy.bag = (Bag) bag.Clone();
            copy.board = (Board) board.Clone();
            copy.racks = new Rack[numberPlayers];
            for (int i = 0; i < numberPlayers; i++)
                copy.racks[i] = (Rack) racks[i].Clone();
            copy.scores = (int[]) scores.Clone();
            copy.ticksOnClock = (long[]) ticksOnClock.Clone();
            copy.timePenalties = (int[]) timePenalties.Clone();
            copy.tilesToExchange = (TileSet) tilesToExchange.Clone();
            // The spectator list is rebuilt name by name so joins and leaves on the copy do not
            // show up here.
            copy.spectators = new List<string>();
            foreach (string s in spectators)
                copy.spectators.Add(s);
        }

        /// <summary>
        /// Feeds the cross-word letters before (x, y) into node, from the first tile of the run up
        /// to the square, and returns true if the dictionary walk reaches the square. node is
        /// passed by ref, so on success it is left at the prefix, ready for the letter at (x, y).
        /// </summary>
        private bool ValidateSecondaryWordBefore(int dx, int dy, int x, int y, ref Node node)
        {
            int xt = x;
            int yt = y;
            // Walks back perpendicular until the square before the run is off the board or empty;
            // xt, yt stop one square before the first tile.
            do
            {
                xt -= dy;
                yt -= dx;
            } while (OffBoardOrNoTile(xt, yt) == false);
            // Walks forward again over the run; a letter not accepted by node.HuntLetter, or
            // node.DownTreeHere returning false, means no dictionary word starts with this prefix.
            do
            {
                xt += dy;
                yt += dx;
                if (xt == x && yt == y)
                    return true;
                // GeneralLetterVersion is applied so a blank on the board is looked up as the
                // letter it stands for.
                Tile tile = Tiles.GeneralLetterVersion(board.GetTile(xt, yt));
                if (node.HuntLetter((int)tile) == false)
                    return false;
            } while (node.DownTreeHere() == true);

            return false;
        }


        /// <summary>
        /// Continues the walk of node over the cross-word tiles after (x, y) and returns
        /// node.IsWord() once the run ends, so true means prefix, candidate letter and suffix spell
        /// a whole word. x and y are value parameters, so the caller's position is unchanged.
        /// </summary>
        private bool ValidateSecondaryWordAfter(int dx, int dy, int x, int y, ref Node node)
        {
            Tile tile;
            do
            {
                x += dy;
                y += dx;
                // The edge or an empty square ends the cross word, and only then is the
                // accumulated path tested as a complete word.
                if (OffBoardOrNoTile(x, y))
                    return node.IsWord();
                // The walk descends before each following letter; if it cannot, no longer word
                // exists and the check fails.
                if (node.DownTreeHere() == false)
                    return false;
                tile = board.GetTile(x, y);
                tile = Tiles.GeneralLetterVersion(tile);
            } while (node.HuntLetter((int)tile) == true);

            return false;
        }

        /// <summary>
        /// True for any coordinate outside 0 to Rules.BoardSize - 1, negatives included.
        /// </summary>
        public bool OffBoard(int x, int y)
        {
            if (x < 0 || y < 0 || x >= Rules.BoardSize || y >= Rules.BoardSize)
                return true;
            return false;
        }

        /// <summary>
        /// Checks bounds first so board.GetTile is only called for squares on the board.
        /// </summary>
        public bool OffBoardOrNoTile(int x, int y)
        {
            if (OffBoard(x, y))
                return true;

            Tile tile = board.GetTile(x, y);

            return (tile == Tile.NoTile);
        }


        /// <summary>
        /// Lazily lists legal board moves for the player to move along one direction, (1, 0) for
        /// horizontal or (0, 1) for vertical. First it precomputes, for every empty square touching
        /// a tile across this direction, which letters would form a valid cross word and what that
        /// cross word scores. Then it picks start squares from which a play could connect and lets
        /// ContinueBuild enumerate words from each.
        /// </summary>
        public IEnumerable<GameMove> GetValidMoves(int dx, int dy)
        {
            // Moves are generated for playerTurn only, using its tiles both as the letters
            // available and as the starting leave.
            Rack rack = racks[playerTurn];
            TileSet playerTiles = rack.TileSet;
            int numberTilesInPlayerTiles = playerTiles.Total;

            // First find all secondary words i.e. words formed when a main word is played.  Conceivably a secondary
            // word could turn out to be a bust later when we find all the words in the main word (and secondary
            // words that spring from them), in which case it must be discarded.

            SecondaryWordData[,] secondaryWordDataTable = new SecondaryWordData[Rules.BoardSize, Rules.BoardSize];
            // The outer loop steps across lines (dy, dx) and the inner loop along them (dx, dy),
            // so every square gets a table entry exactly once.
            int xs = 0;
            int ys = 0;
            for (int row = 0; row < Rules.BoardSize; row++)
            {
                int xOuter = xs;
                int yOuter = ys;
                for (int column = 0; column < Rules.BoardSize; column++)
                {
                    Tile tile = board.GetTile(xOuter, yOuter);
                    SecondaryWordData secondaryWordData = new SecondaryWordData();
                    secondaryWordDataTable[xOuter, yOuter] = secondaryWordData;

                    // Occupied squares keep a default entry; the build step never reads them.
                    if (tile == Tile.NoTile)
                    {
                        // we need at least one square next to the current tile that holds a tile
                        // (otherwise no possible secondary word)

                        if (OffBoardOrNoTile(xOuter + dy, yOuter + dx) == false || OffBoardOrNoTile(xOuter - dy, yOuter - dx) == false)
                        {
                            // wouldFormWord marks a square where any placed tile also forms a
                            // cross word, which makes that tile's letter subject to the
                            // cross-check.
                            secondaryWordData.wouldFormWord = true;

                            // Each square starts from the dictionary's top node, and the prefix
                            // check leaves node at the letters before the square.
                            Node node = ruleSettings.Dictionary.TopNode();
                            if (ValidateSecondaryWordBefore(dx, dy, xOuter, yOuter, ref node) == true)
                            {
                                // for each possible letter (i.e. those that we have or we have a blank)
                             
                                for (int iPossibleTile = 0; iPossibleTile < 26; iPossibleTile++)
                                {
                                    // Letter codes 0 to 25 are tried; a letter counts if the
                                    // player holds it or holds a blank that could stand for it.
                                    if (playerTiles.Frequency(iPossibleTile) > 0 || playerTiles.Frequency((int)Tile.Blank) > 0)
                                    {
                                        // A letter rejected here cannot continue the prefix, so it
                                        // never gets a score entry and the square rejects it.
                                        if (node.HuntLetter(iPossibleTile) == true)
                                        {
                                            // if this is the last square on the board (for the purposes of words)     
                                            // and we have a full word then count it                           

                                            if (OffBoardOrNoTile(xOuter + dy, yOuter + dx) == true)
                                            {
                                                // When nothing follows the square, the prefix plus
                                                // this letter must already be a complete word.
                                                if (node.IsWord())
                                                {
                                                    int score = ScoreSecondaryWord(dx, dy, xOuter, yOuter);
                                                    // Score plus one is stored so a valid cross word
                                                    // worth 0 still gives a positive entry; 0 keeps
                                                    // meaning the letter is not allowed. numberThatScore
                                                    // counts how many letters are allowed.
                                                    secondaryWordData.scorePlusOne[iPossibleTile] = score + 1;
                                                    secondaryWordData.numberThatScore++;
                                                }
                                            }
                                            else
                                            {
                                                // The node is cloned because ValidateSecondaryWordAfter
                                                // advances it by ref, and the next letter must start
                                                // from the same prefix.
                                                Node nodeAfter = (Node)node.Clone();
                                                // The cross-word score does not depend on the
                                                // letter, so a valid suffix gives the same stored
                                                // value as the no-suffix case.
                                                if (ValidateSecondaryWordAfter(dx, dy, xOuter, yOuter, ref nodeAfter))
                                                {
                                                    int score = ScoreSecondaryWord(dx, dy, xOuter, yOuter);
                                                    secondaryWordData.scorePlusOne[iPossibleTile] = score + 1;
                                                    secondaryWordData.numberThatScore++;
                                                }
                                            }

                                        }

                                    }
                                }
                            }
                        }
                    }
                    xOuter += dx;
                    yOuter += dy;
                }
                // Moving to the next line: for horizontal words the next row, for vertical words
                // the next column.
                xs += dy;
                ys += dx;
            }

            // now grab all the paths from the root node (the bit always at the centre of the board)

            int xRow = 0;
            int yRow = 0;
            // Start squares are visited in the same row and column order as the table, so moves
            // come out in board order.
            for (int row = 0; row < Rules.BoardSize; row++)
            {
                int xStart = xRow;
                int yStart = yRow;
                for (int column = 0; column < Rules.BoardSize; column++)
                {
                    // A word can only start where the square before it is off the board or empty;
                    // otherwise it would extend an earlier word.
                    if (OffBoardOrNoTile(xStart - dx, yStart - dy) == true)
                    {
                        bool suitableStartSquare = false;
                        {
                            int x = xStart;
                            int y = yStart;

                            // Looks ahead at most as many squares as the player has tiles, plus
                            // one more that is only checked for an existing tile, since n rack
                            // tiles fill squares 0 to n - 1 and then touch a tile at square n.
                            for (int i = 0; i <= numberTilesInPlayerTiles; i++)
                            {
                                Tile tile = board.GetTile(x, y);
                                // Reaching a board tile within range means a play from here can
                                // connect through it.
                                if (tile != Tile.NoTile)
                                {
                                    suitableStartSquare = true;
                                    break;
                                }

                                // The centre square and cross-word squares only count if a rack
                                // tile could actually be placed there, hence the i < n limit.
                                if (i < numberTilesInPlayerTiles)
                                {
                                    if (x == Rules.CentreSquare && y == Rules.CentreSquare)
                                    {
                                        suitableStartSquare = true;
                                        break;
                                    }

                                    // The first cross-word square in range decides: if no letter
                                    // can go there, the start is rejected because any play
                                    // reaching it would need one.
                                    SecondaryWordData secondaryWordData = secondaryWordDataTable[x, y];

                                    if (secondaryWordData.wouldFormWord == true)
                                    {
                                        suitableStartSquare = secondaryWordData.numberThatScore > 0;
                                        break;
                                    }
                                }

                                x += dx;
                                y += dy;
                                // The scan stops at the board edge; an edge reached before
                                // anything to connect to leaves the start unsuitable.
                                if (x == Rules.BoardSize || y == Rules.BoardSize)
                                    break;
                            }
                        }
                        // The build state starts with nothing placed, multiplier 1 and the full
                        // rack as the leave, which ContinueBuild reduces as it places tiles.
                        if (suitableStartSquare == true)
                        {
                            /*  Build.  
                             *  The details:
                             *  You recursively, one square at a time, try adding a letter to a move.
                             *  this represents the {} below.  It means that for this tree of the node tree,
                             *  you tried to add X, added it, recursed to see if you found a complete word, then
                             *  got back to this point removed X and tried something else recursively...
                             *  
                             * Note that even whilst exploring we do the secondary and final word validation because
                             * that makes let's us spot bad moves early on in the recursion rather than once we get
                             * right to the end.
                             */

                            BuildingBoardMove buildingMove = new BuildingBoardMove();
                            buildingMove.boardMove = new BoardMove();
                            buildingMove.boardMove.Leave = (TileSet) playerTiles.Clone();
                            buildingMove.boardMove.PlayerNumber = playerTurn;

                            // Horizontal follows from dx, matching the direction Score and
                            // ApplyMoveToBoard will later use for this move.
                            buildingMove.boardMove.Horizontal = (dx == 1);
                            buildingMove.boardMove.XPos = xStart;
                            buildingMove.boardMove.YPos = yStart;
                            buildingMove.newTilesPlayed = 0;
                            buildingMove.node = ruleSettings.Dictionary.TopNode();
                            buildingMove.formedValidPlay = false;
                            buildingMove.primaryWordMultiplier = 1;
                            buildingMove.primaryWordScore = 0;
                            buildingMove.secondaryWordScores = 0;
                            buildingMove.buildingWordToPlay = new StringBuilder();

                            // Results are passed through as they are produced, so a caller can
                            // stop early without generating the rest.
                            foreach (GameMove gameMove in ContinueBuild(buildingMove, dx, dy, xStart, yStart, secondaryWordDataTable))
                                yield return gameMove;
                        }
                    }
                    xStart += dx;
                    yStart += dy;
                }
                xRow += dy;
                yRow += dx;
            }
        }

        /// <summary>
        /// Recursively extends a partial word at (x, y) and yields every complete legal move that
        /// grows from it. Each call handles exactly one square: for an empty square it branches
        /// over every letter (and a blank for it) the dictionary and cross-check allow, cloning the
        /// build state per branch; for an occupied square it follows the existing tile. A move is
        /// yielded when the word is complete, connected, ends before an empty square or the edge
        /// and places at least one new tile.
        /// </summary>
        private IEnumerable<GameMove> ContinueBuild(BuildingBoardMove buildingMove, int dx, int dy,
                                                                  int x, int y,
                                                                  SecondaryWordData[,] secondaryWordDataTable)
        {
            // The loop bounds only the upper edge since the build only moves forward; each branch
            // breaks after one square and recursion carries on from there.
            while (x < Rules.BoardSize && y < Rules.BoardSize)
            {
                Tile gridTile = board.GetTile(x, y);

                if (gridTile == Tile.NoTile)
                {
                    SecondaryWordData secondaryWordData = secondaryWordDataTable[x, y];

                    bool validGridSquare = false;
                    // An empty square counts as connecting if it forms a cross word that some
                    // letter can satisfy, or if it is the centre square.
                    if (secondaryWordData.wouldFormWord == true && secondaryWordData.numberThatScore > 0)
                        validGridSquare = true;
                    else if (x == Rules.CentreSquare && y == Rules.CentreSquare)
                        validGridSquare = true;

                    // A square that would form a cross word but admits no letter ends this path
                    // entirely, since no tile can be placed there.
                    if (secondaryWordData.wouldFormWord == true && validGridSquare == false)
                        break;

                    // get multipliers

                    int letterMultiplier;
                    int wordMultiplier;
                    // The word multiplier is applied to the shared state before branching, so
                    // every letter tried here gets it; letter multipliers apply per letter below.
                    GetGridSquareMultipliers(x, y, out letterMultiplier, out wordMultiplier);

                    // Multiplier applies and any tiles after this point have a multiplier of 1.

                    buildingMove.primaryWordMultiplier *= wordMultiplier;

                    // If we make a complete word using the centre square or any square next to a previously placed tile
                    // we have a valid playing move.

                    if (validGridSquare)
                        buildingMove.formedValidPlay = true;

                    // Find a letter that ends the word (tree leads off the end here) and we have it (they have it).
                    //
                    // This next bit is a bit of a hack.  If there are blanks in my leave then I use them to cover
                    // tiles that I want to play, but if someone else is gonna play a blank I need to try words with
                    // some of their letters - obviously because some words might not be the same if I alreay have
                    // a letter (i.e. b;;ly and bl_ _ly would be totally different sets of words if there is a blank
                    // on the board that someone is forcing out there!

                    int numberOfOptions;
                    // With a blank in the leave each letter is tried twice, once as the real tile
                    // and once as the blank, since these give different scores and leaves.
                    if (buildingMove.boardMove.Leave.Frequency((int)Tile.Blank) == 0)
                        numberOfOptions = 1;
                    else
                        numberOfOptions = 2;


                    for (int letter = 0; letter < 26; letter++)
                    {
                        // On a cross-word square the letter must have a stored entry; on a free
                        // square only the dictionary path decides.
                        if ((secondaryWordData.wouldFormWord == false || secondaryWordData.scorePlusOne[letter] > 0) &&
                             buildingMove.node.HuntLetter(letter) == true)
                        {
                            for (int blankOption = 0; blankOption < numberOfOptions; blankOption++)
                            {
                                // The real-tile option needs that letter in the leave; the blank
                                // option was only enabled when the leave holds a blank.
                                if (blankOption == 1 || buildingMove.boardMove.Leave.Frequency(letter) > 0)
                                {
                                    // The value is looked up on the tile actually spent, so a
                                    // blank contributes the value Rules gives for Tile.Blank.
                                    Tile tile = (blankOption == 0) ? (Tile)letter : Tile.Blank;

                                    int value = Rules.Value(tile);

                                    // we have probably a valid move here, copy it all ready for exploration

                                    BuildingBoardMove newBoardMove = (BuildingBoardMove)buildingMove.Clone();
                                    // Scores and leave are updated on the clone so sibling
                                    // branches keep the state from before this square.
                                    newBoardMove.newTilesPlayed++;
                                    newBoardMove.primaryWordScore += value * letterMultiplier;

                                    if (secondaryWordData.wouldFormWord == true)
                                    {
                                        // The stored entry minus one is the cross tiles' face sum;
                                        // for example a value-4 tile on a triple-letter square
                                        // with cross tiles worth 3 adds 1 * (3 + 4 * 3) = 15.
                                        newBoardMove.secondaryWordScores +=
                                        wordMultiplier *
                                        (secondaryWordData.scorePlusOne[letter] - 1 + value * letterMultiplier);
                                    }

                                    // The spent tile leaves the leave; a blank is written into the
                                    // word in its blank form so later scoring and placement know
                                    // it is a blank.
                                    newBoardMove.boardMove.Leave.Remove((int)tile);
                                    if (blankOption == 0)
                                        newBoardMove.buildingWordToPlay.Append(Tiles.TileToAscii((Tile)letter));
                                    else
                                        newBoardMove.buildingWordToPlay.Append(Tiles.TileToAscii(Tiles.BlankVersion((Tile)letter)));

                                    // The square after must be off the board or empty, otherwise
                                    // the word would run on into an existing tile and be a
                                    // different word.
                                    if (newBoardMove.formedValidPlay == true && newBoardMove.node.IsWord() == true && OffBoardOrNoTile(x + dx, y + dy) == true && newBoardMove.newTilesPlayed > 0)
                                    {

                                        newBoardMove.boardMove.WordToPlay = newBoardMove.buildingWordToPlay.ToString();
                                        // The yielded score follows the formula Score uses, cross
                                        // words plus main word times its multiplier, with the
                                        // full-rack bonus, so ExecuteAction's score check accepts
                                        // generated moves.
                                        newBoardMove.boardMove.Score = newBoardMove.secondaryWordScores + newBoardMove.primaryWordScore * newBoardMove.primaryWordMultiplier;
                                        if (newBoardMove.newTilesPlayed == Rules.RackSize)
                                            newBoardMove.boardMove.Score += Rules.Bonus;
                                        yield return (BoardMove) newBoardMove.boardMove.Clone();
                                    }


                                    // Recursion only continues while the dictionary has longer
                                    // words along this path.
                                    if (newBoardMove.node.DownTreeHere())
                                    {
                                        foreach (GameMove move in ContinueBuild(newBoardMove, dx, dy, x + dx, y + dy, secondaryWordDataTable))
                                            yield return move;
                                    }
                                }
                            }
                        }
                    }
                    // Only this one square is handled here; later squares are reached through the
                    // recursive calls.
                    break;

                }
                else
                {
                    // tile already on board.  Use it in the chain and continue the chain....
                    if (buildingMove.node.HuntLetter((int)Tiles.GeneralLetterVersion(gridTile)))
                    {
                        // An existing tile adds its face value with no premium and, unlike new
                        // tiles, changes the state in place since there is no branching here.
                        int value = Rules.Value(gridTile);

                        buildingMove.primaryWordScore += value;

                        // Running into an existing tile connects the play, so no cross-check is
                        // needed for this square.
                        buildingMove.formedValidPlay = true; // we are going to form a valid move

                        buildingMove.buildingWordToPlay.Append(Tiles.TileToAscii(gridTile));

                        // if we can form a valid word at this point then yield it....

                        if (buildingMove.formedValidPlay == true && buildingMove.node.IsWord() == true &&
                                 OffBoardOrNoTile(x + dx, y + dy) == true && buildingMove.newTilesPlayed > 0)
                        {
                            buildingMove.boardMove.WordToPlay = buildingMove.buildingWordToPlay.ToString();
                            buildingMove.boardMove.Score = buildingMove.secondaryWordScores + buildingMove.primaryWordScore * buildingMove.primaryWordMultiplier;
                            if (buildingMove.newTilesPlayed == Rules.RackSize)
                                buildingMove.boardMove.Score += Rules.Bonus;
                            yield return (BoardMove) buildingMove.boardMove.Clone();
                        }


                        // The same state object is handed on, which is safe because any later
                        // branching clones it first.
                        if (buildingMove.node.DownTreeHere())
                        {
                            foreach (GameMove move in ContinueBuild(buildingMove, dx, dy, x + dx, y + dy, secondaryWordDataTable))
                                yield return move;
                        }
                        // Whether or not the dictionary accepts the board letter, the path ends at
                        // this call.
                        break;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// All horizontal moves come before all vertical ones, and both are produced only as the
        /// caller enumerates them.
        /// </summary>
        public IEnumerable<GameMove> GetValidMoves()
        {
            foreach (GameMove move in GetValidMoves(1, 0))
                yield return move;
            foreach (GameMove move in GetValidMoves(0, 1))
                yield return move;
        }

        public void Validate()
        {
        }

        /// <summary>
        /// Deserialization finishes by calling Validate, so whatever checks Validate holds also run
        /// on every loaded position.
        /// </summary>
        public void OnDeserialization(object sender)
        {
            Validate();
        }

        /// <summary>
        /// Gives the live clock for the player to move by subtracting time since the last move,
        /// measured with DateTime.Now ticks; other players' clocks are returned unchanged. For
        /// example 600 seconds stored with 45 seconds elapsed shows 555.
        /// </summary>
        internal long TimeOnClockNow(int player)
        {
            if (playerTurn == player)
            {
                // The result goes negative once the player has used more than the stored time,
                // since nothing clamps it.
                long usedTicks = DateTime.Now.Ticks - ticksAtLastMove;
                return TicksOnClock(player) - usedTicks;
            }
            else
            {
                return TicksOnClock(player);
            }
        }
    }
}
