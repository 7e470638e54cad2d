/*
 * Widens or narrows a ListView's columns in proportion to the control's client width.
 * RecordListViewSizes must run first to capture each column's original width. Resize then scales
 * every column from that capture, so repeated resizes do not pile up rounding errors.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Torbevik.Display
{
    class ListViewResizer
    {
        List<OriginalSize> originalSizes;
        int originalWidth;
        /// <summary>
        /// This starts at 0, so the first call with a non-zero width always rescales.
        /// </summary>
        int previousWidth;

        class OriginalSize
        {
            public int originalWidth;
            public ColumnHeader column;
        }

        internal void RecordListViewSizes(ListView client) //must be called when first loaded, when column sizes are in their original form
        {
            originalWidth = client.ClientRectangle.Width;

            originalSizes = new List<OriginalSize>();
            OriginalSize originalSize;
            foreach (ColumnHeader column in client.Columns)
            {
                originalSize = new OriginalSize();
                originalSize.originalWidth = column.Width;
                originalSize.column = column;
                originalSizes.Add(originalSize);
            }
        }

        internal bool Resize(ListView client)
        {
            // This returns false, and leaves the columns unchanged, until RecordListViewSizes has
            // run.
            if (originalSizes == null)
                return false;

            if (previousWidth != client.ClientRectangle.Width)
            {
                int currentWidth = client.ClientRectangle.Width;
                // A zero width would collapse every column, so it is skipped, but it is still
                // stored below.
                if (currentWidth > 0)
                {
                    float widthRatio = (float)currentWidth / (float)originalWidth;

                    foreach (OriginalSize originalSize in originalSizes)
                    {
                        // For example, a 100-pixel column in a list that grows from 400 to 600
                        // wide becomes (int)(1.5 × 100) = 150.
                        originalSize.column.Width = (int)(widthRatio * originalSize.originalWidth);
                    }
                }
                previousWidth = currentWidth;
            }
            return true;
        }
    }
}
