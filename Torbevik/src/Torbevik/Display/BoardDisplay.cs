/*
 * Shows the 16 by 16 game board grid, where row and column 0 are label margins and display square
 * (x, y) maps to board square (x - 1, y - 1). The user builds a move by typing at a movable
 * indicator, clicking, dragging and dropping tiles, or right-clicking to take tiles back. Changes
 * go through SetTile, which repaints the square and writes the board, and the current play is then
 * recalculated with CurrentMoveDisplay.CalculatePlay. Tiles come from and go back to the rack,
 * exchange and bag displays held on Program.MainDisplay. FindMove reads the tentative tiles back
 * off the board to form one scored move and to flag words missing from the dictionary.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Torbevik.GameLogic;
using Torbevik.GameLogic.DictServices;

namespace Torbevik.Display
{
	public class BoardDisplay:GridDisplay
	{
		public BoardDisplay()
		{
			this.Heading = "Game board";
		}

		/// <summary>
		/// Display column of the typing indicator. The value -1 means there is no indicator, and
		/// IndicatorOnDisplay and DeleteAtIndicator test for it.
		/// </summary>
		int indicatorX = -1;
		int indicatorY;
		/// <summary>
		/// True when typed tiles advance rightwards, false when they advance downwards.
		/// </summary>
		bool indicatorRight;

		/// <summary>
		/// Takes board coordinates, not display ones. The repainted display square is offset by one
		/// for the margin, so board (0, 0) repaints display (1, 1).
		/// </summary>
		public void SetTile(Tile tile, int x, int y)
		{
			Board board = Program.MainDisplay.DisplayGamePosition.Board;
			InvalidateSquare(x + 1, y + 1);
			board.SetTile(tile, x, y);
		}

		/// <summary>
		/// 16 display columns: margin column 0 plus board columns 1 to 15, which is the range
		/// OnBoard accepts.
		/// </summary>
		public override int NumX
		{
			get { return 16; }
		}
		
		public override int NumY
		{
			get { return 16; }
		}

		/// <summary>
		/// Only a tile still marked NewlyPlayed can be taken back. It goes into an empty rack slot
		/// as its general blank version, so a blank played as a letter comes back as a blank.
		/// </summary>
		public override void RightClicked(int x, int y)
		{
			if (Program.MainDisplay.DisplayGamePosition != null)
			{
				if (x > 0 && y > 0)
				{
					Board board = Program.MainDisplay.DisplayGamePosition.Board;
					TileInGrid tileInGrid = board.GetTileInGrid(x - 1, y - 1);
					if (tileInGrid.playedTileCode == PlayedTileCode.NewlyPlayed && tileInGrid.tileCode != Tile.Empty)
					{					
						Program.MainDisplay.UserPlayerRackDisplay.ReplaceTile(Tile.Empty, Tiles.GeneralBlankVersion(tileInGrid.tileCode));
						SetTile(Tile.Empty, x - 1, y - 1);
						Program.MainDisplay.CurrentMoveDisplay.CalculatePlay();
					}
				}
			}
		}

		/// <summary>
		/// Unlike OnBoard, this accepts row and column 0. It is false for the -1 reset value and
		/// for a position pushed to 16 by PlaceAtIndicator.
		/// </summary>
		protected bool IndicatorOnDisplay()
		{
			return indicatorX >= 0 && indicatorX < this.NumX && indicatorY >= 0 && indicatorY < this.NumY;
		}

		protected override void GridDisplay_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				if (Program.MainDisplay.CurrentMoveDisplay.SubmitButtonEnabled())
				{
					Program.MainDisplay.SubmitMove(true);
				}
				return;
			}
			else if (e.KeyChar == '\b')
			{
				DeleteAtIndicator();
				return;
			}

			// A letter is looked for in this order: a real tile on the rack, then in the exchange
			// area, then in the bag, paid for with an AnyTile placeholder on the rack. Failing
			// those, a blank is taken from the same three places in the same order and placed as
			// the blank version of the letter. If none succeeds, the key does nothing.
			Tile tile = Tiles.AsciiToTile(Char.ToUpper(e.KeyChar));
			if (Tiles.RealTile(tile))
			{
				if (CanPlaceAtIndicator())
				{
					if (Program.MainDisplay.UserPlayerRackDisplay.ReplaceTile(tile, Tile.Empty))
					{
						PlaceAtIndicator(tile);
						return;
					}

					if (Program.MainDisplay.ExchangeDisplay.ReplaceTile(tile, Tile.Empty))
					{
						PlaceAtIndicator(tile);
						return;
					}

					if (Program.MainDisplay.DisplayGamePosition.Bag.Frequency((int)tile) > 0)
					{
						if (Program.MainDisplay.UserPlayerRackDisplay.ReplaceTile(Tile.AnyTile, Tile.Empty))
						{
							Program.MainDisplay.BagDisplay.Remove(tile);
							PlaceAtIndicator(tile);
							return;
						}
					}

					if (Program.MainDisplay.UserPlayerRackDisplay.ReplaceTile(Tile.BlankTile, Tile.Empty))
					{
						PlaceAtIndicator(Tiles.BlankVersion(tile));
						return;
					}

					if (Program.MainDisplay.ExchangeDisplay.ReplaceTile(Tile.BlankTile, Tile.Empty))
					{
						PlaceAtIndicator(Tiles.BlankVersion(tile));
						return;
					}

					if (Program.MainDisplay.DisplayGamePosition.Bag.Frequency((int) Tile.BlankTile) > 0)
					{
						if (Program.MainDisplay.UserPlayerRackDisplay.ReplaceTile(Tile.AnyTile, Tile.Empty))
						{
							Program.MainDisplay.BagDisplay.Remove(Tile.BlankTile);
							PlaceAtIndicator(Tiles.BlankVersion(tile));
							return;
						}
					}
				}
			}
		}

		/// <summary>
		/// Arrow keys move the indicator one step, skipping squares that already hold tiles. Down
		/// while pointing right, or Right while pointing down, only turns the indicator.
		/// </summary>
		protected override void GridDisplay_KeyDown(object sender, KeyEventArgs e)
		{
			if (Program.MainDisplay.DisplayGamePosition == null)
			{
				return;
			}

			Board board = Program.MainDisplay.DisplayGamePosition.Board;
			if (IndicatorOnDisplay())
			{
				InvalidateSquare(indicatorX, indicatorY);
				int dx = 0;
				int dy = 0;
				if (e.KeyCode == Keys.Up)
				{
					dy = -1;
				}
				else if (e.KeyCode == Keys.Down)
				{
					if (indicatorRight)
					{
						indicatorRight = false;
					}
					else
					{
						dy = 1;
					}
				}
				else if (e.KeyCode == Keys.Left)
				{
					dx = -1;
				}
				else if (e.KeyCode == Keys.Right)
				{
					if (indicatorRight)
					{
						dx = 1;
					}
					else
					{
						indicatorRight = true; // leave everything else the same
					}
				}

				if (dx != 0 || dy != 0)
				{
					int x = indicatorX;
					int y = indicatorY;
					// Walks past occupied squares, so moving right from column 4 with columns 5
					// and 6 filled lands on 7. Stepping off the board leaves the indicator where
					// it was.
					do
					{
						x += dx;
						y += dy;
						if (!OnBoard(x, y))
						{
							InvalidateSquare(indicatorX, indicatorY);
							return;
						}
					} while (board.GetTile(x - 1, y - 1) != Tile.Empty);
				
					indicatorX = x;
					indicatorY = y;
				}
			}
			else
			{
				// With no indicator shown, any arrow key puts it on the first empty square,
				// scanning rows from the top and each row from left to right.
				if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
				{
					for (int i = 1; i < this.NumY; i++)
					{
						int j;
						for (j = 1; j < this.NumX; j++)
						{							
							if (board.GetTile(j - 1, i - 1) == Tile.Empty)
							{
								indicatorX = j;
								indicatorY = i;
								break;
							}
						}

						// j is below NumX only when the inner loop broke on an empty square, so
						// this also ends the outer scan.
						if (j < this.NumX)
						{
							break;
						}
					}
				}
			}

			InvalidateSquare(indicatorX, indicatorY);
		}

		/// <summary>
		/// Empty squares show their premium rule and, if the indicator is there, its direction.
		/// Occupied squares are drawn from the board's TileInGrid. With no game position loaded,
		/// every board square reads as empty.
		/// </summary>
		public override GridDisplaySquare GetSquare(int x, int y)
		{
			GridSquareRule rule;
			if (OnBoard(x, y))
			{
				Tile tile;
				Board board = null;
				if (Program.MainDisplay != null)
				{
					if (Program.MainDisplay.DisplayGamePosition != null)
					{
						board = Program.MainDisplay.DisplayGamePosition.Board;
					}
				}
				
				if (board == null)
				{
					tile = Tile.Empty;
				}
				else
				{
					tile = board.GetTile(x - 1, y - 1);
				}

				if (tile == Tile.Empty)
				{
					rule = Rules.GetGridSquareRule(x - 1, y - 1);
					GridDisplaySquare square = new GridDisplaySquare();
					square.rule = rule;
					square.greyed = false;
					square.label = null;
					square.tileInGrid.playedTileCode = PlayedTileCode.NewlyPlayed;
					square.tileInGrid.tileCode = Tile.Nothing;
					if (x == indicatorX && y == indicatorY)
					{
						if (indicatorRight)
						{
							square.indicatorMode = IndicatorMode.Right;
						}
						else
						{
							square.indicatorMode = IndicatorMode.Down;
						}
						return (square);
					}
					return (square);
				}

				return (GridDisplay.TileDisplaySquare(board.GetTileInGrid(x - 1, y - 1), false));
			}

			
			return (GetMarginSquare(x, y));

		}

		/// <summary>
		/// Margin labels: row 0 shows the column number and column 0 shows a letter, so y = 3 gives
		/// 'C'. The corner gets an empty label.
		/// </summary>
		internal static GridDisplaySquare GetMarginSquare(int x, int y)
		{
			GridDisplaySquare square = new GridDisplaySquare();
			square.rule = GridSquareRule.None;
			square.greyed = false;
			square.label = null;
			square.tileInGrid.playedTileCode = PlayedTileCode.NewlyPlayed;
			square.tileInGrid.tileCode = Tile.Nothing;
			if (x == 0 && y == 0)
			{
				square.label = "";
			}
			else if (y == 0)
			{
				square.label = x.ToString();
			}
			else if (x == 0)
			{
				square.label = "" + (char)('A' + y - 1);
			}
			return square;
		}

		/// <summary>
		/// Lifting a tentative tile clears its square at once and returns true so the drag goes
		/// ahead. Tiles from earlier moves can't be dragged.
		/// </summary>
		protected override bool GridDragStarted(int x, int y)
		{
			if (Program.MainDisplay.DisplayGamePosition != null)
			{
				if (x > 0 && y > 0)
				{
					Board board = Program.MainDisplay.DisplayGamePosition.Board;
					TileInGrid tileInGrid = board.GetTileInGrid(x - 1, y - 1);
					if (tileInGrid.playedTileCode == PlayedTileCode.NewlyPlayed && tileInGrid.tileCode != Tile.Empty)
					{
						SetTile(Tile.Empty, x - 1, y - 1);
						Program.MainDisplay.CurrentMoveDisplay.CalculatePlay();
						return (true);
					}
				}
			}

			return (false);
		}

		/// <summary>
		/// True for display squares 1 to 15 in both directions, which excludes the margins.
		/// </summary>
		protected bool OnBoard(int x, int y)
		{
			return (x > 0 && y > 0 && x < this.NumX && y < this.NumY);
		}

		/// <summary>
		/// Clicking the indicator's own empty square flips its direction. Clicking another empty
		/// square moves the indicator there, pointing right. Returns true only when an empty board
		/// square was clicked.
		/// </summary>
		protected override bool MouseButtonClicked(int x, int y)
		{
			if (Program.MainDisplay.DisplayGamePosition != null)
			{
				if (OnBoard(x, y))
				{
					Board board = Program.MainDisplay.DisplayGamePosition.Board;
					Tile tileCode = board.GetTile(x - 1, y - 1);
					if (tileCode == Tile.Empty)
					{
						if (x == indicatorX && y == indicatorY)
						{
							indicatorRight = !indicatorRight;
							InvalidateSquare(indicatorX, indicatorY);
						}
						else
						{
							if (IndicatorOnDisplay())
							{
								InvalidateSquare(indicatorX, indicatorY);
							}

							indicatorX = x;
							indicatorY = y;

							indicatorRight = true;
							InvalidateSquare(indicatorX, indicatorY);
						}
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// A drop is accepted onto an empty square or over another tentative tile. Returning
		/// Tile.Nothing refuses the drop.
		/// </summary>
		protected override Tile TileDroppedOntoGrid(int x, int y, float proportionX, float proportionY, GridDisplay original, GridDisplaySquare originalSquare)
		{
			if (OnBoard(x, y))
			{
				Board board = Program.MainDisplay.DisplayGamePosition.Board;
				TileInGrid tileInGrid = board.GetTileInGrid(x - 1, y - 1);
				if (tileInGrid.tileCode == Tile.Empty || tileInGrid.playedTileCode == PlayedTileCode.NewlyPlayed)
				{
					Program.MainDisplay.HowToPlayControl.SetEvent(AdviceEvent.TileDropped);

					// A tile from the bag needs an AnyTile placeholder on the rack, and that
					// placeholder is used up in its place.
					if (original == Program.MainDisplay.BagDisplay)
					{
						int index = Program.MainDisplay.UserPlayerRackDisplay.Rack.FindTile(Tile.AnyTile);
						if (index != -1)
						{
							SetTile(originalSquare.tileInGrid.tileCode, x - 1, y - 1);
							Program.MainDisplay.CurrentMoveDisplay.CalculatePlay();
							// remove that tile from the bag
							Program.MainDisplay.UserPlayerRackDisplay.ReplaceTile(Tile.AnyTile, Tile.Empty);

							this.Focus();
							return (tileInGrid.tileCode);
						}
						else
						{
							// there aren't any in the bag
							return (Tile.Nothing);
						}
					}


					Tile newTile = originalSquare.tileInGrid.tileCode;
					// A dropped blank needs its letter chosen in the modal BlankAsk dialog before
					// it is placed.
					if (newTile == Tile.BlankTile)
					{
						BlankAsk blankAsk = new BlankAsk();
						blankAsk.ShowDialog();
						newTile = Tiles.BlankVersion(blankAsk.GetCode());
						blankAsk.Dispose();
					}

					SetTile(newTile, x - 1, y - 1);
					Program.MainDisplay.CurrentMoveDisplay.CalculatePlay();
					this.Focus();
					return (tileInGrid.tileCode);
				}
			}
			return (Tile.Nothing);
		}

		protected override void GridDropFinal(int originalX, int originalY, GridDisplay other, GridDisplaySquare originalSquare, Tile replacementTile)
		{
			// If it's the bag, the replacementTile will be Tile.Empty.  But we've already dealt with that in the
			// TileDroppedOntoGrid command; the play is still worked out again, as the bag may have taken the tile
			// out of the draw. Tile.Nothing, a refused drop, is never written to the board.
			if (replacementTile != Tile.Nothing)
			{
				SetTile(replacementTile, originalX - 1, originalY - 1);
				Program.MainDisplay.CurrentMoveDisplay.CalculatePlay();
			}
		}

		/// <summary>
		/// Puts the dragged square's tile back on the board at its starting place and recalculates
		/// the play.
		/// </summary>
		protected override void GridDropCancel(int originalX, int originalY, GridDisplaySquare original)
		{
			SetTile(originalSquare.tileInGrid.tileCode, originalX - 1, originalY - 1);
			Program.MainDisplay.CurrentMoveDisplay.CalculatePlay();
		}

		/// <summary>
		/// Backspace steps back against the indicator direction over filled squares until it
		/// reaches a tentative tile, moves that tile to the rack and leaves the indicator there.
		/// For example, pointing right at column 5 with a placed tile at 4 and a tentative one at
		/// 3, it removes the tile at 3. It returns false on reaching the board edge or an empty
		/// square, possibly after the indicator has already moved back over placed tiles.
		/// </summary>
		public bool DeleteAtIndicator()
		{
			if (indicatorX == -1 || indicatorX > this.NumX || indicatorY > this.NumY)
			{
				return false;
			}

			Board board = Program.MainDisplay.DisplayGamePosition.Board;
			 
			Tile tileCode;
			do
			{
				if (indicatorRight)
				{
					if (indicatorX == 1)
					{
						return false;
					}
					if (board.GetTile(indicatorX - 2, indicatorY - 1) == Tile.Empty)
					{

						return false;
					}
					InvalidateSquare(indicatorX, indicatorY);
					indicatorX--;
				}
				else
				{
					if (indicatorY == 1)
					{
						return false;
					}

					if (board.GetTile(indicatorX - 1, indicatorY - 2) == Tile.Empty)
					{
						return false;
					}
					InvalidateSquare(indicatorX, indicatorY);
					indicatorY--;
				}

				tileCode = board.GetTile(indicatorX - 1, indicatorY - 1);
			} while (board.GetTilePlayedCode(indicatorX - 1, indicatorY - 1) != PlayedTileCode.NewlyPlayed);

			SetTile(Tile.Empty, indicatorX - 1, indicatorY - 1);			
			Program.MainDisplay.UserPlayerRackDisplay.ReplaceTile(Tile.Empty, Tiles.GeneralBlankVersion(tileCode));
			Program.MainDisplay.CurrentMoveDisplay.CalculatePlay();
			return true;
		}

		/// <summary>
		/// Typing is allowed only when the indicator is on the display and its square is still
		/// empty.
		/// </summary>
		public bool CanPlaceAtIndicator()
		{
			if (!IndicatorOnDisplay())
			{
				return false;
			}

			Board board = Program.MainDisplay.DisplayGamePosition.Board;
			if (board.GetTile(indicatorX - 1, indicatorY - 1) != Tile.Empty)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// After placing, the indicator advances over filled squares to the next empty one. At the
		/// edge it stops at 16, which IndicatorOnDisplay treats as off the display, so typing is
		/// refused until the indicator is moved.
		/// </summary>
		public void PlaceAtIndicator(Tile tile)
		{
			Board board = Program.MainDisplay.DisplayGamePosition.Board;
			SetTile(tile, indicatorX - 1, indicatorY - 1);
			Program.MainDisplay.CurrentMoveDisplay.CalculatePlay();
			do
			{
				InvalidateSquare(indicatorX, indicatorY);
				if (indicatorRight)
				{
					indicatorX++;
					if (indicatorX == this.NumX)
					{
						return;
					}
				}
				else
				{
					indicatorY++;
					if (indicatorY == this.NumY)
					{
						return;
					}
				}
			} while (board.GetTile(indicatorX - 1, indicatorY - 1) != Tile.Empty);
			InvalidateSquare(indicatorX, indicatorY);
		}

		/// <summary>
		/// Claiming the arrow keys as input sends them to KeyDown instead of moving focus to
		/// another control.
		/// </summary>
		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData)
			{
				case (Keys.Left):
				case (Keys.Right):
				case (Keys.Up):
				case (Keys.Down):
					return (true);
			}
			return base.IsInputKey(keyData);
		}

		/// <summary>
		/// Typed characters are claimed as input so they arrive in KeyPress instead of opening a
		/// menu whose mnemonic they match.
		/// </summary>
		protected override bool IsInputChar(char charCode)
		{
			return true;
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// BoardDisplay
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.Name = "BoardDisplay";
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Sends every tile on the board, including those from earlier moves, back to the bag as
		/// general blank versions and empties the board.
		/// </summary>
		public void Clear()
		{
			Board board = Program.MainDisplay.DisplayGamePosition.Board;
			
			Invalidate(); // bit wasteful
			for (int j = 1; j < this.NumY; j++)
			{
				for (int i = 1; i < this.NumX; i++)
				{
					Tile tileCode = board.GetTile(i - 1, j - 1);
					if (tileCode != Tile.Empty)
					{
						Program.MainDisplay.BagDisplay.Add(Tiles.GeneralBlankVersion(tileCode));
						SetTile(Tile.Empty, i - 1, j - 1);
					}
				}
			}
			Program.MainDisplay.CurrentMoveDisplay.CalculatePlay();
		}

		/// <summary>
		/// True when any board square holds a tentative tile.
		/// </summary>
		public bool AnyNew()
		{
			if (Program.MainDisplay.DisplayGamePosition == null)
			{
				return (false);
			}

			Board board = Program.MainDisplay.DisplayGamePosition.Board;
			for (int j = 1; j < this.NumY; j++)
			{
				for (int i = 1; i < this.NumX; i++)
				{
					TileInGrid tileInGrid = board.GetTileInGrid(i - 1, j - 1);
					if (tileInGrid.tileCode != Tile.Empty && tileInGrid.playedTileCode == PlayedTileCode.NewlyPlayed)
					{
						return true;
					}
				}
			}
			
			return false;
		}

		/// <summary>
		/// Returns only tentative tiles to the rack, leaving tiles from earlier moves in place, and
		/// hides the indicator.
		/// </summary>
		public void ClearMove()
		{
			Board board = Program.MainDisplay.DisplayGamePosition.Board;
			indicatorX = -1;
			Invalidate(); // bit wasteful
			for (int j = 1; j < this.NumY; j++)
			{
				for (int i = 1; i < this.NumX; i++)
				{
					PlayedTileCode playedTileCode = board.GetTilePlayedCode(i - 1, j - 1);

					// Don't remove proposed games!!!!!
					if (playedTileCode == PlayedTileCode.NewlyPlayed)
					{
						Tile tileCode = board.GetTile(i - 1, j - 1);
						if (tileCode != Tile.Empty)
						{
							Program.MainDisplay.UserPlayerRackDisplay.ReplaceTile(Tile.Empty, Tiles.GeneralBlankVersion(tileCode));
							SetTile(Tile.Empty, i - 1, j - 1);
						}
					}
				}
			}
			Program.MainDisplay.CurrentMoveDisplay.CalculatePlay();
		}
		
		/// <summary>
		/// Looks for a horizontal move first and a vertical one only when that fails. A single
		/// tentative tile next to a horizontal word is therefore taken as horizontal.
		/// </summary>
		public BoardMove CalculatePlay()
		{
			BoardMove boardMove = FindMove(1, 0);
			if (boardMove != null)
			{
				return boardMove;
			}

			return FindMove(0, 1);
		}

		/// <summary>
		/// Scans each line in the given direction and splits it into runs of adjacent tiles. A run
		/// holding tentative tiles becomes the move if it is at least two letters long. A
		/// one-letter run with a tentative tile, or a tentative tile found after the move was
		/// taken, gives null. The move is then scored and, in Phrases challenge mode, its words are
		/// checked against the dictionary.
		/// </summary>
		private BoardMove FindMove(int dx, int dy)
		{
			Board board = Program.MainDisplay.DisplayGamePosition.Board;
			BoardMove move = null;
			BoardMove playMove = new BoardMove();
			playMove.PlayerNumber = Program.MainDisplay.UserPlayer();
			playMove.Leave = Program.MainDisplay.RackDisplay(playMove.PlayerNumber).Rack.TileSet;
			playMove.Horizontal = dx == 1;
			playMove.WordToPlay = "";

			int count = 0;
			int x = 0;
			int y = 0;
			// For dx = 1 the outer loop steps down the rows (y += dx) and the inner loop walks
			// across the columns. For dy = 1 the roles swap.
			for (int i = 0; i < Rules.BoardSize; i++)
			{
				int cx = x;
				int cy = y;
				// j runs to BoardSize inclusive, so a virtual empty square ends a run that touches
				// the far edge.
				for (int j = 0; j <= Rules.BoardSize; j++)
				{
					Tile tile;
					if (j == Rules.BoardSize)
					{
						tile = Tile.Empty;
					}
					else
					{
						tile = board.GetTile(cx, cy);
					}						
					if (tile == Tile.Empty)
					{
						if (playMove.WordToPlay != "")
						{
							if (count > 0)
							{
								if (playMove.WordToPlay.Length >= 2)
								{
									move = (BoardMove) playMove.Clone();
								}
								else
								{
									return null;
								}
							}
							playMove.WordToPlay = "";
						}
					}
					else
					{
						if (playMove.WordToPlay == "")
						{
							playMove.XPos = cx;
							playMove.YPos = cy;
							count = 0;
						}

						playMove.WordToPlay += Tiles.TileToAscii(tile);
						if (board.GetTilePlayedCode(cx, cy) == PlayedTileCode.NewlyPlayed)
						{
							// A tentative tile in a later run means the new tiles are not all in
							// one run, so there is no single move.
							if (move != null)
							{
								// more than one
								return null;
							}
							count++;
						}
					}
					cx += dx;
					cy += dy;
				}
				y += dx;
				x += dy;
			}

			if (move == null)
			{
				return null;
			}
			
			List<WordAndScore> wordAndScores;
			move.Score = Program.MainDisplay.LastSetGamePosition.Score(move, out wordAndScores);
			
			// A score of -1 rejects the move.
			if (move.Score == -1)
			{
				return null;
			}
			

			RuleSettings ruleSettings = Program.MainDisplay.GameSession.CurrentGamePosition.RuleSettings;

			// firstOne guards the ", " separator so the list reads like "AB, CD", with no leading
			// comma.
			bool firstOne = true;
			if (ruleSettings.ChallengeMode == ChallengeMode.Phrases)
			{
				StringBuilder badWords = new StringBuilder();
				if (!ruleSettings.Dictionary.Exists(move.WordToPlay))
				{
					firstOne = false;
					badWords.Append(move.WordToPlay);
				}

				foreach (WordAndScore wordAndScore in wordAndScores)
				{
					if (!ruleSettings.Dictionary.Exists(wordAndScore.word))
					{
						if (firstOne)
						{
							firstOne = false;
						}
						else
						{
							badWords.Append(", ");
						}
						
						badWords.Append(wordAndScore.word);
					}
				}

				// InvalidWordsString is set only when some word is missing from the dictionary.
				if (badWords.Length > 0)
				{
					move.InvalidWordsString = badWords.ToString();
				}
			}
			return (move);
		}

		/// <summary>
		/// Setting -1 hides the indicator, because IndicatorOnDisplay is then false.
		/// </summary>
		public void ResetIndicator()
		{
			indicatorX = -1;
			Invalidate(); // bit wasteful
		}

		/// <summary>
		/// Takes board coordinates and shifts them by one into display coordinates.
		/// </summary>
		public void PositionIndicator(int x, int y)
		{
			indicatorX = x + 1;
			indicatorY = y + 1;
			InvalidateSquare(indicatorX, indicatorY);
			Invalidate();
		}
	}
}
