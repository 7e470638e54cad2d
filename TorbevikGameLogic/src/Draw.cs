/*
 * Tiles drawn from the bag by one player, held as a TileSet that the constructor creates empty and
 * NewAction fills from text.
 */
namespace Torbevik.GameLogic
{
	[System.Serializable]
	public class Draw : Action
	{
		TileSet drawTiles;
		public Draw()
		{
			drawTiles = new TileSet();
		}
		public TileSet DrawTiles
		{
			get { return drawTiles; }
		}

		public override string ToString()
		{
			// An empty draw prints as No Draw rather than as an empty tile list.
			if (drawTiles == null || drawTiles.Total == 0)
			{
				return "No Draw";
			}
			else
			{
				return "Draw " + drawTiles;
			}
		}

		public override string ToMinimalString()
		{
			if (drawTiles == null)
			{
				return "";
			}
			else
			{
				return drawTiles.ToString();
			}
		}

		public override object Clone()
		{
			Draw cloneDraw = (Draw)this.MemberwiseClone();
			// The tile set is cloned so that the copy can be changed on its own.
			cloneDraw.drawTiles = (TileSet)drawTiles.Clone();
			return cloneDraw;
		}

		public override int Score
		{
			get { return 0; }
			set { }
		}

		internal static Draw NewAction(int playerNumber, string eventString)
		{
			Draw action = new Draw();
			action.PlayerNumber = playerNumber;
			action.DrawTiles.AddString(eventString);
			return action;
		}
	}
}
