/*
 * Serializable default colours for tiles and board squares, each fully opaque (alpha 255).
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Torbevik.Display;
using Torbevik.GameLogic;

namespace Torbevik
{
    [Serializable]
    public class GridVisualSettings
    {
        /// <summary>
        /// Per-player tile backgrounds in pale green and pale blue, followed by a white general
        /// background.
        /// </summary>
        public Color player1TileBackground = Color.FromArgb(255, 150, 255, 150);
        public Color player2TileBackground = Color.FromArgb(255, 190, 190, 255);
        public Color generalTileBackground = Color.White;
        public Color plainSquareColour = Color.FromArgb(255, 210, 210, 210);
        /// <summary>
        /// Premium-square colours by multiplier, after the grey plain-square colour.
        /// </summary>
        public Color threeTimesWordColour = Color.Red;
        public Color twoTimesWordColour = Color.FromArgb(255, 255, 128, 128);
        public Color threeTimesLetterColour = Color.FromArgb(255, 0, 0, 192);
        public Color twoTimesLetterColour = Color.Cyan;
    }
}
