// Stand-in for the outside MiscControls library: a tab control whose pages can be taken out,
// put back and broken out into windows of their own, a background worker that queues a run asked
// for while it is busy, and list view column sizing.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace MiscControls
{
    /// <summary>
    /// Where a page of a BreakoutTabControl is shown.
    /// </summary>
    public enum PageState
    {
        /// <summary>Taken out of the control, shown nowhere.</summary>
        Invisible,
        /// <summary>One of the control's tabs.</summary>
        Visible,
        /// <summary>Broken out into a window of its own until that window is closed.</summary>
        TemporarilyVisible
    }

    public class TabChangedEventArgs : EventArgs
    {
        private TabPage tabPageChanged;
        private PageState newPageState;

        public TabChangedEventArgs(TabPage tabPageChanged, PageState newPageState)
        {
            this.tabPageChanged = tabPageChanged;
            this.newPageState = newPageState;
        }

        public TabPage TabPageChanged
        {
            get { return tabPageChanged; }
        }

        public PageState NewPageState
        {
            get { return newPageState; }
        }
    }

    public delegate void TabChangedEventHandler(object sender, TabChangedEventArgs e);

    /// <summary>
    /// A TabControl whose pages are taken out with Remove and put back with Add. Double-clicking a
    /// tab breaks its page out into a window of its own; closing that window puts the page back.
    /// </summary>
    public class BreakoutTabControl : TabControl
    {
        // Each broken-out page with the window that holds its controls.
        private Dictionary<TabPage, Form> brokenOut = new Dictionary<TabPage, Form>();

        public event TabChangedEventHandler TabStatusChanged;

        public PageState GetPageState(TabPage page)
        {
            if (brokenOut.ContainsKey(page))
                return PageState.TemporarilyVisible;
            return TabPages.Contains(page) ? PageState.Visible : PageState.Invisible;
        }

        /// <summary>
        /// Puts the page back as the last tab.
        /// </summary>
        public void Add(TabPage page)
        {
            TabPages.Add(page);
            OnTabStatusChanged(page, PageState.Visible);
        }

        /// <summary>
        /// Takes the page out, closing its window if it is broken out.
        /// </summary>
        public void Remove(TabPage page)
        {
            Form window;
            if (brokenOut.TryGetValue(page, out window))
            {
                brokenOut.Remove(page);
                MoveControls(window, page);
                window.Close();
            }
            else
            {
                int selected = SelectedIndex;
                bool wasSelected = SelectedTab == page;
                TabPages.Remove(page);
                // Mono leaves the page that takes the place of a removed selected one hidden, so
                // the selection is made again.
                if (wasSelected && TabCount > 0)
                {
                    SelectedIndex = -1;
                    SelectedIndex = Math.Min(selected, TabCount - 1);
                }
            }
            OnTabStatusChanged(page, PageState.Invisible);
        }

        /// <summary>
        /// Takes every page out, broken-out ones included.
        /// </summary>
        public void Clear()
        {
            List<TabPage> pages = new List<TabPage>(brokenOut.Keys);
            foreach (TabPage page in TabPages)
                pages.Add(page);
            foreach (TabPage page in pages)
                Remove(page);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            for (int i = 0; i < TabCount; i++)
            {
                if (GetTabRect(i).Contains(e.Location))
                {
                    BreakOut(TabPages[i]);
                    break;
                }
            }
        }

        private void BreakOut(TabPage page)
        {
            Form window = new Form();
            window.Text = page.Text;
            window.Font = page.Font;
            window.ClientSize = page.ClientSize;
            window.StartPosition = FormStartPosition.Manual;
            // Beside the tab control, so that the tabs left behind stay in sight.
            window.Location = PointToScreen(new System.Drawing.Point(Width, 0));
            MoveControls(page, window);
            TabPages.Remove(page);
            brokenOut.Add(page, window);
            window.FormClosed += delegate
            {
                // A page taken out with Remove has already left brokenOut.
                if (brokenOut.Remove(page))
                {
                    MoveControls(window, page);
                    Add(page);
                }
            };
            window.Show(FindForm());
            OnTabStatusChanged(page, PageState.TemporarilyVisible);
        }

        private static void MoveControls(Control from, Control to)
        {
            Control[] controls = new Control[from.Controls.Count];
            from.Controls.CopyTo(controls, 0);
            to.Controls.AddRange(controls);
        }

        private void OnTabStatusChanged(TabPage page, PageState newPageState)
        {
            if (TabStatusChanged != null)
                TabStatusChanged(this, new TabChangedEventArgs(page, newPageState));
        }
    }

    /// <summary>
    /// A BackgroundWorker that takes RunWorkerAsync while it is still busy: the run is kept and
    /// started as soon as the current one ends. A later request replaces a kept one, and
    /// CancelAsync drops it.
    /// </summary>
    public class QueuedBackgroundWorker : BackgroundWorker
    {
        private bool queued;
        private object queuedArgument;

        public new void RunWorkerAsync()
        {
            RunWorkerAsync(null);
        }

        public new void RunWorkerAsync(object argument)
        {
            lock (this)
            {
                if (IsBusy)
                {
                    queued = true;
                    queuedArgument = argument;
                }
                else
                    base.RunWorkerAsync(argument);
            }
        }

        public new void CancelAsync()
        {
            lock (this)
            {
                queued = false;
                base.CancelAsync();
            }
        }

        protected override void OnRunWorkerCompleted(RunWorkerCompletedEventArgs e)
        {
            base.OnRunWorkerCompleted(e);
            lock (this)
            {
                if (queued)
                {
                    queued = false;
                    base.RunWorkerAsync(queuedArgument);
                }
            }
        }
    }

    public static class ListViewColumns
    {
        public enum SizeMode
        {
            /// <summary>Each column as wide as its header or its widest cell.</summary>
            ColumnContent,
            /// <summary>Columns keep their proportions and together fill the list's width.</summary>
            FillWidth
        }

        // Room for the cell margins on both sides of the text.
        private const int Margin = 12;

        public static void AdjustToFit(ListView listView, SizeMode sizeMode)
        {
            if (sizeMode == SizeMode.ColumnContent)
            {
                foreach (ColumnHeader column in listView.Columns)
                {
                    int width = TextRenderer.MeasureText(column.Text, listView.Font).Width;
                    foreach (ListViewItem item in listView.Items)
                    {
                        if (column.Index < item.SubItems.Count)
                            width = Math.Max(width, TextRenderer.MeasureText(item.SubItems[column.Index].Text, item.Font).Width);
                    }
                    column.Width = width + Margin;
                }
            }
            else
            {
                int total = 0;
                foreach (ColumnHeader column in listView.Columns)
                    total += column.Width;
                // Room is left for the vertical scroll bar, which comes and goes as rows are
                // added.
                int clientWidth = listView.ClientSize.Width - SystemInformation.VerticalScrollBarWidth;
                foreach (ColumnHeader column in listView.Columns)
                    column.Width = column.Width * clientWidth / total;
            }
        }
    }
}
