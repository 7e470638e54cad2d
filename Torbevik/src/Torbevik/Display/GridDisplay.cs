/*
 * A Windows Forms control that draws a square grid of tiles below a heading strip and turns mouse
 * input into grid cells for subclasses to act on. TileRectangle, GridX and GridY hold the one
 * pixel-to-cell mapping shared by painting, hit testing and drag-and-drop. They spread Width-1
 * across NumX columns and the height below the heading across NumY rows. A left press on a cell
 * asks GridDragStarted: if it returns true, a snapshot of that cell follows the pointer across the
 * form until release, and the drop goes to whichever GridDisplay under the pointer accepts it,
 * otherwise GridDropCancel runs. Drag state is kept in protected fields, where originalX of -1
 * means no drag is under way. Subclasses supply cell contents through GetSquare and the virtual
 * hooks, whose base versions return null, false or Tile.None or do nothing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Torbevik.GameLogic;

namespace Torbevik.Display
{
	public class GridDisplay : GameControl
	{
		/// <summary>
		/// Colours for the heading tab drawn in GridDisplay_Paint; the background colour is used
		/// only while the control has focus or has no form.
		/// </summary>
		public Color TabFocusedBackgroundColour { get { return tabFocusedBackgroundColour; } set { tabFocusedBackgroundColour = value; } }		
		public Color TabFocusedTextColour { get { return tabFocusedTextColour; } set { tabFocusedTextColour = value; } }		
		public Color TabUnfocusedTextColour { get { return tabUnfocusedTextColour; } set { tabUnfocusedTextColour = value; } }		

        public string Heading { get { return heading; } set { heading = value; } }
        /// <summary>
        /// Also feeds DefaultSize, so changing it changes the scale HeadingHeight works from.
        /// </summary>
        [System.ComponentModel.DefaultValue(22)] 
        [Category("Torbevik")]
		public int DefaultHeadingHeight { get { return defaultHeadingHeight; } set { defaultHeadingHeight = value; } }

		/// <summary>
		/// Scales the heading with the control: with the default 22 over a DefaultSize height of
		/// 283, a control 566 pixels high gets a 44 pixel heading.
		/// </summary>
		public virtual float HeadingHeight
		{
			get
			{
				float headingPropOfHeight = ((float)defaultHeadingHeight) / DefaultSize.Height;
				return headingPropOfHeight * Height;
			}
		}

		/// <summary>
		/// Fixed at 10; hidden from designer serialization so the designer never writes a value to
		/// the throwing setter.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual int NumX { get { return 10; } set { throw new Exception("Not supported"); } }
		public virtual int NumY { get { return 10; } }

		private const int defaultTileSize = 26;

		/// <summary>
		/// Cell edges come from integer division over Width-1, so neighbours share an edge pixel
		/// and the width excludes the far border. With Width 261 and NumX 10, x=3 gives left
		/// 260*3/10=78 and right 104, so width 26; callers add 1 where the border must be included.
		/// </summary>
		public Rectangle TileRectangle(int x, int y)
		{
			int left = (Width - 1) * x / NumX;
			int right = (Width - 1) * (x + 1) / NumX;
			int top = (Height - (int)HeadingHeight - 1) * y / NumY + (int)HeadingHeight;
			int bottom = (Height - (int)HeadingHeight - 1) * (y + 1) / NumY + (int)HeadingHeight;
			return new Rectangle(left, top, right - left, bottom - top);
		}

		/// <summary>
		/// Inverse of the column mapping in TileRectangle; C# integer division truncates toward
		/// zero, so small negative x gives 0, and callers range-check the result against NumX.
		/// </summary>
		private int GridX(int x)
		{
			return x * NumX / (Width - 1);
		}
		private int GridY(int y)
		{
            // Points in the heading band belong to no row, so they give -1 and fail every caller's
            // range check.
            if (y < (int)HeadingHeight)
                return -1;
			return (y - (int)HeadingHeight) * NumY / (Height - (int)HeadingHeight - 1);
		}

		protected void InvalidateSquare(int x, int y)
		{
			Rectangle rect = TileRectangle(x, y);
			// Grows the area by one pixel so the shared right and bottom border lines are
			// repainted as well.
			Rectangle larger = new Rectangle(rect.Left, rect.Top, rect.Width + 1, rect.Height + 1);
			Invalidate(larger);
		}

		private Color tabFocusedBackgroundColour = Color.Blue;
		private Color tabFocusedTextColour = Color.White;
		private Color tabUnfocusedTextColour = Color.White;
		private int defaultHeadingHeight = 22;
		private GridVisualSettings gridVisualSettings = new GridVisualSettings();
		/// <summary>
		/// -1 means no drag in progress; MouseMove and MouseUp test it before touching dragPicture.
		/// </summary>
		protected int originalX = -1;
        protected GridDisplaySquare originalSquare;
        protected int originalY;
		protected int dragOffsetX;
		protected int dragOffsetY;
		/// <summary>
		/// Sum of Left and Top from this control up to its form, turning control coordinates into
		/// form coordinates for the floating drag picture.
		/// </summary>
		protected Size toMainOffset;
		/// <summary>
		/// Last pointer position, so MouseMove can move the picture by the change since the
		/// previous event.
		/// </summary>
		protected int lastMouseX;
		protected int lastMouseY;
		protected PictureBox dragPicture;

		/// <summary>
		/// Press position, used on release to tell a click from a drag.
		/// </summary>
		protected int originalMouseX;
		protected int originalMouseY;
        protected string heading;
        private bool readOnly;
        private IContainer components;

        public GridDisplay()
		{
			// Selectable lets the control take focus and key events; double buffering stops the
			// grid flickering on repaint.
			SetStyle(ControlStyles.Selectable, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
			Heading = "Place holder";

			InitializeComponent();
		}

		override protected Size DefaultSize
		{
			// With defaults: 10*26+1 = 261 wide and 10*26+22+1 = 283 high; the extra pixel holds
			// the closing right and bottom border.
			get { return new Size(NumX * defaultTileSize + 1, NumY * defaultTileSize + defaultHeadingHeight + 1); }
		}

		public virtual void HeadingDoubleClicked()
		{
		}

		private void GridDisplay_DoubleClick(object sender, EventArgs e)
		{
			// EventArgs carries no position, so the current pointer position is read and converted
			// to control coordinates.
			Point ptClient = PointToClient(Control.MousePosition);
			if (ptClient.Y < HeadingHeight)
				HeadingDoubleClicked();
		}

		private void GridDisplay_MouseDown(object sender, MouseEventArgs e)
		{
			// Mono leaves a control that had the focus when a dialog opened unable to take it
			// back by a click; focusing its parent first lets it.
			if (!Focused)
			{
				Parent.Focus();
				Focus();
			}
			if (ReadOnly)
				return;
			if ((e.Button & MouseButtons.Left) != 0)
			{
				int X = GridX(e.X);
				int Y = GridY(e.Y);
				if (X >= 0 && X < NumX && Y >= 0 && Y < NumY)
				{
					// Captured before GridDragStarted runs, so drop and cancel hooks get the
					// square as it was when pressed.
					originalSquare = GetSquare(X, Y);

					// The snapshot is also taken before GridDragStarted, so the drag picture shows
					// the cell before the subclass changes it.
					Bitmap bmp = new Bitmap(Width, Height);
					DrawToBitmap(bmp, new Rectangle(0, 0, Width, Height));

					if (GridDragStarted(X, Y))
					{
						originalX = X;
						originalY = Y;

						dragPicture = new PictureBox();
						Rectangle rect = TileRectangle(X, Y);
						// Include the right and bottom border pixels in the dragged image.
						rect.Width++;
						rect.Height++;

						lastMouseX = e.X;
						lastMouseY = e.Y;
						originalMouseX = e.X;
						originalMouseY = e.Y;
						// Offset from the pointer to the cell centre; added to the release point
						// later so the drop is judged at the centre of the dragged picture rather
						// than at the pointer.
						int dragCentreX = rect.X + rect.Width / 2;
						int dragCentreY = rect.Y + rect.Height / 2;
						dragOffsetX = dragCentreX - e.X;
						dragOffsetY = dragCentreY - e.Y;
						// Parented to the form so the picture can travel outside this control's
						// bounds.
						dragPicture.Parent = FindForm();

						toMainOffset = new Size();
						Control c;
						// Walks up the parent chain until it reaches the form, adding each
						// control's position along the way.
						for (c = this; c != dragPicture.Parent; c = c.Parent)
						{
							toMainOffset.Width += c.Left;
							toMainOffset.Height += c.Top;
						}

						Point location = new Point(rect.X, rect.Y);
						location += toMainOffset;

						dragPicture.Location = location;

						// Clone makes a separate bitmap owned by the picture; it is disposed in
						// MouseUp, while the full snapshot is disposed below.
						dragPicture.Image = bmp.Clone(rect, bmp.PixelFormat);

						dragPicture.Width = rect.Width;
						dragPicture.Height = rect.Height;
						dragPicture.Parent.Controls.Add(dragPicture);
						dragPicture.BringToFront();
					}
					else
					{
						// No drag accepted, so the press is treated as a click on the cell.
						originalX = -1;
						MouseButtonClicked(X, Y);
					}
					bmp.Dispose();
				}
			}
		}

		private void GridDisplay_MouseMove(object sender, MouseEventArgs e)
		{
			if (originalX != -1)
			{
				// Moves the picture by the pointer's movement since the last event, keeping its
				// offset from the pointer.
				dragPicture.Location = 
					new Point(dragPicture.Location.X + e.X - lastMouseX, dragPicture.Location.Y + e.Y - lastMouseY);
				lastMouseX = e.X;
				lastMouseY = e.Y;
			}
		}

		private void GridDisplay_MouseUp(object sender, MouseEventArgs e)
		{
			if (originalX != -1)
			{
				dragPicture.Parent.Controls.Remove(dragPicture);
				dragPicture.Image.Dispose();
				dragPicture.Dispose();
				dragPicture = null;
				// Manhattan distance: moving 4 right and 3 down gives 7 and counts as a drag,
				// while 3 and 3 gives 6 and counts as a click.
				int distance = Math.Abs(e.X - originalMouseX) + Math.Abs(e.Y - originalMouseY);
				if (distance > 6)
				{
					Control control = FindForm();
					// Read from the pointer's screen position: Mono misreports the release point of
					// a drag that leaves a control nested in a tab page.
					Point point = control.PointToClient(Control.MousePosition);
					point.Offset(dragOffsetX, dragOffsetY);
					// Descends from the form through nested child controls, re-basing the point
					// into each child. The first GridDisplay that accepts the drop finishes it;
					// reaching a control with no child at the point cancels. Hidden controls, such
					// as the tab pages not shown, are passed over.
					for (;;)
					{
						Control newControl = control.GetChildAtPoint(point, GetChildAtPointSkip.Invisible);
						if (newControl == null)
						{
							// cancel drag
							GridDropCancel(originalX, originalY, originalSquare);
							break;
						}
						else
						{
							// new specified point is relative to new parent
							point.X -= newControl.Left;
							point.Y -= newControl.Top;
							control = newControl;
							GridDisplay gridDisplay = null;
							// A failed cast leaves gridDisplay null, so controls of other types
							// are simply descended through.
							try
							{
								gridDisplay = (GridDisplay)control;
							}
							catch
							{
							}
							if (gridDisplay != null)
							{
								// The target maps the point, already rebased into its own
								// coordinates, to one of its cells.
								Tile tileDropCode = gridDisplay.GridDroppedPixelCoords(point.X, point.Y, this, originalSquare);
								// Tile.None means the target declined; the loop then looks for a
								// child of the target at the point, and finding none cancels.
								if (tileDropCode != Tile.None)
								{
									GridDropFinal(originalX, originalY, gridDisplay, originalSquare, tileDropCode);
									break;
								}
							}
						}
					}
				}
				else
				{
					// Short movement: the drag is undone and the press is treated as a click on
					// the starting cell.
					GridDropCancel(originalX, originalY, originalSquare);
					MouseButtonClicked(originalX, originalY);
				}
				// Ends the drag state on every release path.
				originalX = -1;
			}
		}

		private void GridDisplay_MouseClick(object sender, MouseEventArgs e)
		{
			if ((e.Button & MouseButtons.Right) != 0)
			{
				// Only a right button on a grid cell reaches RightClicked; the heading and points
				// outside the grid are ignored.
				int X = GridX(e.X);
				int Y = GridY(e.Y);
				if (X >= 0 && X < NumX && Y >= 0 && Y < NumY)
				{
					RightClicked(X, Y);
				}
			}
		}		

		/// <summary>
		/// Works out the drop cell and where inside it the point lies, relative to the cell centre
		/// and as a fraction of its size. With a cell 26 wide starting at 78, the centre is 91, and
		/// x=97.5 gives a proportion of 0.25. The originalX/originalY tested are the target's own
		/// fields, so only dropping back on the cell the drag began from on the same control is
		/// refused.
		/// </summary>
		private Tile GridDroppedPixelCoords(int x, int y, GridDisplay original, GridDisplaySquare originalSquare)
		{
			int newX = GridX(x);
			int newY = GridY(y);
			if (newX >= 0 && newX < NumX && newY >= 0 && newY < NumY)
			{
				Rectangle rect = TileRectangle(newX, newY);

				float centreX = rect.X + rect.Width / 2;
				float centreY = rect.Y + rect.Height / 2;
				float proportionX = (x - centreX) / rect.Width;
				float proportionY = (y - centreY) / rect.Height;
				if (originalX != newX || originalY != newY)
				{
					return TileDroppedOntoGrid(newX, newY, proportionX, proportionY, original, originalSquare);
				}
			}
			return Tile.None;
		}

		/// <summary>
		/// Wraps a bare tile as a not-yet-played TileInGrid before building the display square.
		/// </summary>
		public static GridDisplaySquare TileDisplaySquare(Torbevik.GameLogic.Tile tile, bool greyed)
		{
			TileInGrid tileInGrid = new TileInGrid();
			tileInGrid.justPlayed = false;
			tileInGrid.playedTileCode = PlayedTileCode.NotPlayed;
			tileInGrid.tileCode = tile;
			return TileDisplaySquare(tileInGrid, greyed);
		}

		/// <summary>
		/// Builds a square with an empty label; rule and indicatorMode keep their defaults.
		/// </summary>
		public static GridDisplaySquare TileDisplaySquare(TileInGrid tileInGrid, bool greyed)
		{
			GridDisplaySquare square = new GridDisplaySquare();
			square.tileInGrid = tileInGrid;
			square.label = "";
			square.greyed = greyed;
			return square;
		}

		private void GridDisplay_Leave(object sender, EventArgs e)
		{
			// Repaint so the heading tab shows the focus change.
			Invalidate();
		}

		private void GridDisplay_Enter(object sender, EventArgs e)
		{
			Invalidate();
		}

		virtual protected void GridDisplay_KeyPress(object sender, KeyPressEventArgs e)
		{
		}

		/// <summary>
		/// Base returns null, which Paint skips; subclasses return the contents of cell (x, y).
		/// </summary>
		virtual public GridDisplaySquare GetSquare(int x, int y)
		{
			return null;
		}

		virtual protected bool GridDragStarted(int x, int y)
		{
			return false;
		}

		virtual protected bool MouseButtonClicked(int x, int y)
		{
			return false;
		}

		virtual protected Tile TileDroppedOntoGrid(int x, int y, float proportionX, float proportionY, GridDisplay original, GridDisplaySquare originalSquare)
		{
			return Tile.None;
		}

		virtual protected void GridDropFinal(int originalX, int originalY, GridDisplay other, GridDisplaySquare originalSquare, Tile replacementTile)
		{
		}
		virtual protected void GridDropCancel(int originalX, int originalY, GridDisplaySquare original)
		{
		}

		virtual public void RightClicked(int x, int y)
		{
		}

		virtual protected void GridDisplay_KeyDown(object sender, KeyEventArgs e)
		{
		}

		private void GridDisplay_SizeChanged(object sender, EventArgs e)
		{
			// All geometry scales with the size, so the whole control is redrawn.
			Invalidate();
		}

		virtual protected void GridDisplay_Paint(object sender, PaintEventArgs pe)
		{
			Graphics graphics = pe.Graphics;

			// Font sizes come from the smaller cell dimension; Width/NumX is integer division
			// before conversion.
			float tileSizeX = Width / NumX;
			float tileSizeY = (Height - HeadingHeight) / NumY;
			float tileSize = Math.Min(tileSizeX, tileSizeY);

			// Brushes and the pen are created for each paint and disposed together at the end.
			Brush brushThreeTimesWord = new SolidBrush(VisualSettings.threeTimesWordColour);
			Brush brushTwoTimesWord = new SolidBrush(VisualSettings.twoTimesWordColour);
			Brush brushThreeTimesLetter = new SolidBrush(VisualSettings.threeTimesLetterColour);
			Brush brushTwoTimesLetter = new SolidBrush(VisualSettings.twoTimesLetterColour);
			Brush brushPlain = new SolidBrush(VisualSettings.plainSquareColour);
			Brush brushPlayer1Tile = new SolidBrush(VisualSettings.player1TileBackground);
			Brush brushPlayer2Tile = new SolidBrush(VisualSettings.player2TileBackground);
			Brush brushNeutralTile = new SolidBrush(VisualSettings.generalTileBackground);
			Brush brushMargin = new SolidBrush(Color.FromArgb(240, 240, 190));
			Pen penRuleBorder = new Pen(Color.FromArgb(190, 190, 190));

			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Center;
			format.LineAlignment = StringAlignment.Center;

			using (Font indicatorFont = new Font("Arial", tileSize * 0.5f, GraphicsUnit.Pixel))
			using (Font tileFont = new Font("Arial", tileSize * 0.7f, GraphicsUnit.Pixel))
			using (Font letterFont = new Font("Century Schoolbook", tileSize * 0.7f, FontStyle.Bold, GraphicsUnit.Pixel))
			using (Font valueFont = new Font("Arial", tileSize * 0.35f, GraphicsUnit.Pixel))
			{
				// Only cells touching the clip rectangle, widened by one pixel, are drawn, so
				// borders shared with neighbours are included.
				int firstColumn = GridX(pe.ClipRectangle.Left - 1);
				if (firstColumn < 0)
					firstColumn = 0;
				else if (firstColumn > NumX)
					firstColumn = NumX - 1;
				int lastColumn = GridX(pe.ClipRectangle.Right + 1);
				if (lastColumn < 0)
					lastColumn = 0;
				else if (lastColumn >= NumX)
					lastColumn = NumX - 1;

				int firstRow = GridY(pe.ClipRectangle.Top - 1);
				if (firstRow < 0)
					firstRow = 0;
				else if (firstRow >= NumY)
					firstRow = NumY - 1;
				int lastRow = GridY(pe.ClipRectangle.Bottom + 1);
				if (lastRow < 0)
					lastRow = 0;
				else if (lastRow >= NumY)
					lastRow = NumY - 1;

				// For each visited cell, [.,.,0] holds its top edge and [.,.,1] its left edge; the
				// extra column and row hold the right and bottom edges of the last cells.
				LineToDraw[,,] lineToDraw = new LineToDraw[lastColumn - firstColumn + 2, lastRow - firstRow + 2, 2];
				for (int y = firstRow; y <= lastRow; ++y)
				{
					for (int x = firstColumn; x <= lastColumn; ++x)
					{
						GridDisplaySquare square = GetSquare(x, y);
						Pen borderPen = null;
						if (square != null)
						{
							Rectangle tileRect = TileRectangle(x, y);
							Rectangle fillRect = new Rectangle(tileRect.X + 1, tileRect.Y + 1, tileRect.Width - 1, tileRect.Height - 1);
							if (square.tileInGrid.tileCode != Tile.None)
							{
								if (square.greyed)
								{
									borderPen = Pens.Gray;
								}
								else
								{
									borderPen = Pens.Black;
								}
								// A tile played this turn is shown on the neutral background until
								// it is no longer marked justPlayed.
								if (square.tileInGrid.justPlayed || square.tileInGrid.playedTileCode == PlayedTileCode.NotPlayed)
								{
									graphics.FillRectangle(brushNeutralTile, fillRect);
								}
								else if (square.tileInGrid.playedTileCode == PlayedTileCode.Player1)
								{
									graphics.FillRectangle(brushPlayer1Tile, fillRect);
								}
								else if (square.tileInGrid.playedTileCode == PlayedTileCode.Player2)
								{
									graphics.FillRectangle(brushPlayer2Tile, fillRect);
								}
								Brush letterBrush;
								// Tiles in the range after LAST_LETTER up to LAST_BLANK are drawn
								// grey and in the bold letter font.
								if (square.greyed || square.tileInGrid.tileCode > Tile.LAST_LETTER && square.tileInGrid.tileCode <= Tile.LAST_BLANK)
								{
									letterBrush = Brushes.Gray;
								}
								else
								{
									letterBrush = Brushes.Black;
								}

								graphics.DrawString("" + Torbevik.GameLogic.Tiles.TileToAscii(square.tileInGrid.tileCode), 
									(square.tileInGrid.tileCode > Tile.LAST_LETTER && square.tileInGrid.tileCode <= Tile.LAST_BLANK) ? letterFont : tileFont, 
									letterBrush, 
									tileRect, 
									format);

								StringFormat valueFormat = new StringFormat();
								valueFormat.Alignment = StringAlignment.Far;
								valueFormat.LineAlignment = StringAlignment.Far;
								// Point values are shown only for codes up to LAST_LETTER.
								if (square.tileInGrid.tileCode <= Tile.LAST_LETTER)
								{
									int value = Rules.Value(square.tileInGrid.tileCode);
									graphics.DrawString(value.ToString(), valueFont, letterBrush, tileRect, valueFormat);
								}
								valueFormat.Dispose();
							}
							else
							{
								// A square with no rule is margin: filled to its edges with no
								// border.
								if (square.rule == GridSquareRule.None)
								{
									graphics.FillRectangle(brushMargin, tileRect);
								}
								else
								{
									borderPen = penRuleBorder;
									if (square.rule == GridSquareRule.ThreeTimesWord)
									{
										graphics.FillRectangle(brushThreeTimesWord, fillRect);
									}
									else if (square.rule == GridSquareRule.TwoTimesWord)
									{
										graphics.FillRectangle(brushTwoTimesWord, fillRect);
									}
									else if (square.rule == GridSquareRule.ThreeTimesLetter)
									{
										graphics.FillRectangle(brushThreeTimesLetter, fillRect);
									}
									else if (square.rule == GridSquareRule.TwoTimesLetter)
									{
										graphics.FillRectangle(brushTwoTimesLetter, fillRect);
									}
									else
									{
										graphics.FillRectangle(brushPlain, fillRect);
									}
								}
								string indicator;
								// An unknown indicator mode throws rather than drawing a square
								// with missing contents.
								switch (square.indicatorMode)
								{
									case IndicatorMode.None:
										indicator = square.label;
										break;
									case IndicatorMode.Right:
										indicator = "" + '►';
										break;
									case IndicatorMode.Down:
										indicator = "" + '▼';
										break;
									default:
										throw new Exception("Data error");
								}
								if (indicator != null && indicator != "")
									graphics.DrawString(indicator, indicatorFont, Brushes.Purple, tileRect, format);
							}
							if (borderPen != null)
							{
								LineToDraw toDraw = new LineToDraw();
								toDraw.pen = borderPen;
								// Darker pens win shared edges: Black scores 300, Gray (red 128)
								// 172, and the rule border (red 190) 110.
								toDraw.strength = 300 - borderPen.Color.R;

								// Each cell bids for its top, its left, the top of the cell below
								// and the left of the cell to its right, keeping the strongest pen
								// on each edge.
								if (lineToDraw[x - firstColumn, y - firstRow, 0].strength < toDraw.strength)
									lineToDraw[x - firstColumn, y - firstRow, 0] = toDraw;
								if (lineToDraw[x - firstColumn, y - firstRow, 1].strength < toDraw.strength)
									lineToDraw[x - firstColumn, y - firstRow, 1] = toDraw;
								if (lineToDraw[x - firstColumn, y - firstRow + 1, 0].strength < toDraw.strength)
									lineToDraw[x - firstColumn, y - firstRow + 1, 0] = toDraw;
								if (lineToDraw[x - firstColumn + 1, y - firstRow, 1].strength < toDraw.strength)
									lineToDraw[x - firstColumn + 1, y - firstRow, 1] = toDraw;
							}
						}
					}
				}
				// One extra row and column are visited to draw the closing bottom and right edges.
				for (int y = firstRow; y <= lastRow + 1; ++y)
				{
					int top = (Height - (int)HeadingHeight - 1) * y / NumY + (int)HeadingHeight;
					int bottom = (Height - (int)HeadingHeight - 1) * (y + 1) / NumY + (int)HeadingHeight;
					LineToDraw highestSoFarRight = new LineToDraw();
					for (int x = firstColumn; x <= lastColumn + 1; ++x)
					{
						int left = (Width - 1) * x / NumX;
						int right = (Width - 1) * (x + 1) / NumX;
						LineToDraw topLine = lineToDraw[x - firstColumn, y - firstRow, 0];
						if (topLine.strength != 0)
						{
							Point leftTop;
							// If the top edge of the cell to the left is at least as strong, this
							// line starts one pixel right so it doesn't overdraw that shared
							// corner pixel.
							if (highestSoFarRight.strength < topLine.strength)
								leftTop = new Point(left, top);
							else
								leftTop = new Point(left + 1, top);
							graphics.DrawLine(topLine.pen, leftTop, new Point(right, top));
						}
						highestSoFarRight = topLine;
						LineToDraw leftLine = lineToDraw[x - firstColumn, y - firstRow, 1];
						if (leftLine.strength != 0)
						{
							Point topLeft;
							// In the same way, a left edge starts one pixel lower when the cell
							// above has a left edge at least as strong.
							if (y == firstRow || lineToDraw[x - firstColumn, y - firstRow - 1, 1].strength < leftLine.strength)
								topLeft = new Point(left, top);
							else
								topLeft = new Point(left, top + 1);
							graphics.DrawLine(leftLine.pen, topLeft, new Point(left, bottom));
						}
					}
				}
				if (HeadingHeight > 1)
				{
					// The heading is drawn only when the clip rectangle reaches into it.
					if (pe.ClipRectangle.Top <= HeadingHeight)
					{
						string text = Heading;
						Font headingFont = new Font("Arial", HeadingHeight * 0.6f, FontStyle.Bold, GraphicsUnit.Pixel);
						int TabExtraWidth = 10;
						int TabBackSlope = 8;
						int headingWidth = (int)graphics.MeasureString(text, headingFont).Width + TabExtraWidth;
						Rectangle textRectangle = new Rectangle(0, 0, headingWidth, (int)HeadingHeight);
						if (Focused || FindForm() == null)
						{
							// A tab shape whose right edge slopes out by TabBackSlope pixels from
							// top to bottom.
							Point[] backTabPoints = new Point[]
							{
								new Point(0, 0),
								new Point(headingWidth - TabBackSlope, 0),
								new Point(headingWidth, (int)HeadingHeight),
								new Point(0, (int)HeadingHeight),
							};
							using (Brush tabBrush = new SolidBrush(TabFocusedBackgroundColour))
								graphics.FillPolygon(tabBrush, backTabPoints);
						}
						format.Alignment = StringAlignment.Near;
						format.LineAlignment = StringAlignment.Center;
						using (Brush textBrush = new SolidBrush(Focused ? TabFocusedTextColour : TabUnfocusedTextColour))
							graphics.DrawString(text, headingFont, textBrush, textRectangle, format);
						headingFont.Dispose();
					}
				}
			}
			// Disposes the brushes, pen and StringFormat created at the start of this paint.
			foreach (IDisposable paintObject in new IDisposable[] { brushThreeTimesWord, brushTwoTimesWord, brushThreeTimesLetter,
				brushTwoTimesLetter, brushPlain, brushPlayer1Tile, brushPlayer2Tile, brushNeutralTile, brushMargin, penRuleBorder, format })
				paintObject.Dispose();
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public GridVisualSettings VisualSettings
		{
			get
			{
				return gridVisualSettings;
			}
			set
			{
				gridVisualSettings = value;
			}
		}

		public bool ReadOnly
		{
			get { return readOnly; }
			set { readOnly = value; }
		}

        protected override void Dispose(bool disposing)
        {
            // Disposes designer components only on an explicit Dispose, not from the finalizer
            // path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires every mouse, key, focus, paint and size handler this class relies on;
        /// AutoScaleMode None keeps the sizes used in DefaultSize unscaled.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // GridDisplay
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "GridDisplay";
            this.Enter += new System.EventHandler(this.GridDisplay_Enter);
            this.DoubleClick += new System.EventHandler(this.GridDisplay_DoubleClick);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.GridDisplay_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.GridDisplay_MouseMove);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.GridDisplay_MouseClick);
            this.Leave += new System.EventHandler(this.GridDisplay_Leave);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.GridDisplay_KeyPress);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.GridDisplay_Paint);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.GridDisplay_MouseUp);
            this.SizeChanged += new System.EventHandler(this.GridDisplay_SizeChanged);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GridDisplay_KeyDown);
            this.ResumeLayout(false);

        }
    }
}
