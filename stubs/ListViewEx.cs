// Stand-in for the outside Zaldeno.WinControls library: ListViewEx, a ListView that carries its
// own context menu and, with AllowRowReorder, lets the user drag selected rows to a new place.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Zaldeno.WinControls
{
    public class ListViewEx : ListView
    {
        bool allowRowReorder;
        bool itemDragging;

        public ListViewEx()
        {
            ContextMenuStrip = new ContextMenuStrip();
        }

        /// <summary>
        /// Lets selected rows be dragged onto another row, whose place they take.
        /// </summary>
        public bool AllowRowReorder
        {
            get { return allowRowReorder; }
            set
            {
                allowRowReorder = value;
                AllowDrop = value;
            }
        }

        /// <summary>
        /// True from the start of a row drag until it is dropped or given up.
        /// </summary>
        public bool ItemDragging
        {
            get { return itemDragging; }
        }

        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            base.OnItemDrag(e);
            if (!allowRowReorder)
                return;
            itemDragging = true;
            DoDragDrop(this, DragDropEffects.Move);
            itemDragging = false;
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            if (itemDragging)
                e.Effect = DragDropEffects.Move;
            base.OnDragOver(e);
        }

        protected override void OnDragEnter(DragEventArgs e)
        {
            if (itemDragging)
                e.Effect = DragDropEffects.Move;
            base.OnDragEnter(e);
        }

        /// <summary>
        /// Moves the selected rows, in their order, to the place of the row under the pointer,
        /// or to the end when the drop is below the last row. Ends the drag.
        /// </summary>
        protected override void OnDragDrop(DragEventArgs e)
        {
            if (itemDragging)
            {
                Point point = PointToClient(new Point(e.X, e.Y));
                ListViewItem dropItem = GetItemAt(point.X, point.Y);
                if (dropItem == null || !dropItem.Selected)
                {
                    int index = dropItem == null ? Items.Count : dropItem.Index;
                    List<ListViewItem> moving = new List<ListViewItem>();
                    foreach (ListViewItem item in SelectedItems)
                        moving.Add(item);
                    BeginUpdate();
                    foreach (ListViewItem item in moving)
                        Items.Remove(item);
                    if (index > Items.Count)
                        index = Items.Count;
                    foreach (ListViewItem item in moving)
                    {
                        Items.Insert(index++, item);
                        item.Selected = true;
                    }
                    EndUpdate();
                }
                itemDragging = false;
            }
            base.OnDragDrop(e);
        }
    }
}
