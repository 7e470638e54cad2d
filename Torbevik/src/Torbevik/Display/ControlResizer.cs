/*
 * Scales a container's direct child controls, and their font sizes, in proportion to its client
 * area. RecordControlSizesAndPositions must run first to capture each child's original bounds and
 * font size. Resize then works out width and height ratios against that capture. Because it always
 * scales from the captured values and not from the current ones, repeated resizes do not pile up
 * rounding errors. A band of topOffset pixels at the top stays out of vertical scaling.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace Torbevik.Display
{
    class ControlResizer
    {
        /// <summary>
        /// One entry for each direct child, except MenuStrip controls; Resize reads these and never
        /// writes them.
        /// </summary>
        List<OriginalSizeAndPosition> originalSizesAndPositions;
        int originalWidth;
        int originalHeight;
        /// <summary>
        /// These start at 0, so the first Resize call with a non-empty client area always rescales.
        /// </summary>
        int previousWidth;
        int previousHeight;
        /// <summary>
        /// Y positions are scaled relative to this line and heights by the ratio of the area below
        /// it, so content above it keeps its place.
        /// </summary>
        public int topOffset;

        class OriginalSizeAndPosition
        {
            public int originalWidth;
            public int originalHeight;
            public int originalX;
            public int originalY;
            public float originalFontSize;
            public Control control;
        }

        /// <summary>
        /// Calling this again replaces the earlier capture, and later Resize calls scale from the
        /// new one.
        /// </summary>
        internal void RecordControlSizesAndPositions(Control client, int _topOffset) //must be called when first loaded, when control sizes are in their original form
        {
            originalWidth = client.ClientRectangle.Width;
            originalHeight = client.ClientRectangle.Height;
            topOffset = _topOffset;

            originalSizesAndPositions = new List<OriginalSizeAndPosition>();
            OriginalSizeAndPosition originalSizeAndPosition;
            foreach (Control control in client.Controls)
            {
                if (control is MenuStrip) //these cause problems if changed, so ignore them
                    continue;

                originalSizeAndPosition = new OriginalSizeAndPosition();
                originalSizeAndPosition.originalWidth = control.Size.Width;
                originalSizeAndPosition.originalHeight = control.Size.Height;
                originalSizeAndPosition.originalX = control.Location.X;
                originalSizeAndPosition.originalY = control.Location.Y;
                originalSizeAndPosition.originalFontSize = control.Font.Size;
                originalSizeAndPosition.control = control;
                originalSizesAndPositions.Add(originalSizeAndPosition);
            }
        }

        internal bool Resize(Control client)
        {
            // This returns false until RecordControlSizesAndPositions has run, and then nothing is
            // changed.
            if (originalSizesAndPositions == null)
                return false;

            if (previousWidth != client.ClientRectangle.Width || previousHeight != client.ClientRectangle.Height)
            {
                int currentWidth = client.ClientRectangle.Width;
                int currentHeight = client.ClientRectangle.Height;
                // A zero-size client area, for example when a form is minimised, would shrink
                // everything to nothing, so scaling is skipped.
                if (currentWidth > 0 && currentHeight > 0)
                {
                    float widthRatio = (float)currentWidth / (float)originalWidth;
                    // For example, with originalHeight 400, topOffset 24 and a current height of
                    // 600, the ratio is 576/376 ≈ 1.53, and a control at Y 100 moves to 24 + 1.53
                    // × 76 ≈ 140.
                    float heightRatio = (float)(currentHeight - topOffset) / (float)(originalHeight - topOffset);

                    foreach (OriginalSizeAndPosition originalSizeAndPosition in originalSizesAndPositions)
                    {
                        originalSizeAndPosition.control.SetBounds((int)(widthRatio * originalSizeAndPosition.originalX),
                                                 (int)(topOffset + heightRatio * (originalSizeAndPosition.originalY - topOffset)),
                                                 (int)(widthRatio * originalSizeAndPosition.originalWidth),
                                                 (int)(heightRatio * originalSizeAndPosition.originalHeight));
                        // The font uses the mean of both ratios: with widthRatio 1.5, heightRatio
                        // 1.0 and an original size of 8, the new size is 10.
                        originalSizeAndPosition.control.Font = new Font(originalSizeAndPosition.control.Font.FontFamily, (widthRatio + heightRatio) * originalSizeAndPosition.originalFontSize / 2F, originalSizeAndPosition.control.Font.Unit);
                    }
                }
                // These are stored even when scaling was skipped, so a change back to a real size
                // will trigger a rescale.
                previousWidth = currentWidth;
                previousHeight = currentHeight;
            }
            return true;
        }
    }
}
