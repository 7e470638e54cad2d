/*
 * Renders one grid square as a standalone control and saves that rendering as a GIF file. The grid
 * is one cell wide and tall with no heading, and every coordinate lookup returns the same public
 * square, so whatever is set on that square is what WriteGif captures.
 */
namespace Torbevik.Display.Special
{
	using System.Drawing;
	using System.Drawing.Imaging;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Torbevik.GameLogic;

	public class GifGrabberControl : GridDisplay
	{
		public GridDisplaySquare	square;

		private System.ComponentModel.IContainer components;

		public GifGrabberControl()
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			this.square = new GridDisplaySquare();
			// A new control starts out showing the tile that Tiles maps from 'A'.
			square.tileInGrid.tileCode = Tiles.AsciiToTile('A');
			InitializeComponent();
		}

		public override GridDisplaySquare GetSquare(int x, int y)
		{

			// Coordinates are ignored, because the one-cell grid always maps to this square.
			return square;
		}

        public override int NumX
        {
            get
            {
                return 1;
            }
        }

        public override int NumY
        {
            get
            {
                return 1;
            }
        }


		public override float HeadingHeight
		{
			get
			{
				return 0;
			}
		}

		internal string WriteGif()
		{
            using (Bitmap	bp = new Bitmap(this.Width, this.Height))
			{
				this.DrawToBitmap(bp, new Rectangle(0,0,this.Width, this.Height));
				// The file name comes from the square's ToString, so squares with equal text
				// overwrite the same file.
				string	path = square.ToString();
				bp.Save(path + ".gif", ImageFormat.Gif);
				// The name is returned without the .gif suffix that Save appended.
				return path;
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            components = new System.ComponentModel.Container();
            // 
            // GifGrabberControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
		#endregion

	}
}
