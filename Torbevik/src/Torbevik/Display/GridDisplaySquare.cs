using System;
using System.Windows.Forms;
using Torbevik.GameLogic;

namespace Torbevik.Display
{
    /// <summary>
    /// Holds everything needed to draw one grid cell: the label, the greyed state, the tile, the
    /// square rule and the direction indicator. Its ToString gives a key naming what the cell
    /// shows.
    /// </summary>
    public class GridDisplaySquare
        : ICloneable
    {
        public string label;
        public bool greyed;

        public TileInGrid tileInGrid;
        public GridSquareRule rule;
        public IndicatorMode indicatorMode;

        /// <summary>
        /// A rule square gives the rule name in lower case plus a suffix for the indicator mode.
        /// For example, Down with rule R gives "r_dwn". An unknown mode throws. Without a rule, an
        /// empty tile gives the label and any other tile gives the tile's own text.
        /// </summary>
        public override string ToString()
        {
            if (rule != GridSquareRule.None)
            {
                string indicator;
                switch (indicatorMode)
                {
                    case IndicatorMode.None:
                        indicator = "";
                        break;
                    case IndicatorMode.Right:
                        indicator = "_rt";
                        break;
                    case IndicatorMode.Down:
                        indicator = "_dwn";
                        break;
                    default:
                        throw new Exception("Data error");
                }
                return rule.ToString().ToLower() + indicator;
            }
            else
            {
                if (tileInGrid.tileCode == Tile.Empty)
                {
                    return label;
                }
                else
                {
                    return tileInGrid.ToString();
                }
            }
        }

        /// <summary>
        /// A shallow field-by-field copy made with MemberwiseClone.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
