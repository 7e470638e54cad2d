using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Torbevik.GameLogic;
using Action = Torbevik.GameLogic.Action;

namespace Torbevik.Display
{
    /// <summary>
    /// The moves of a two-player game, one row each, written in the column of the player who made
    /// it. Draws are left out, and a computer player's moves are shown as its opponent sees them.
    /// SelectedMove is the history index of the move shown; the row of the last listed move at or
    /// before it is highlighted.
    /// </summary>
    public class VsHistoryDisplay : ListView
    {
        private int selectedMove = -1;
        private bool canChangeSelection = true;
        // Set while the code itself changes the highlighted row, so no selection is made from it.
        private bool showingSelection;

        public event EventHandler SelectedMoveChanged;

        public VsHistoryDisplay()
        {
            View = View.Details;
            FullRowSelect = true;
            MultiSelect = false;
            HideSelection = false;
            Columns.Add("", 160);
            Columns.Add("", 160);
            SelectedIndexChanged += new EventHandler(VsHistoryDisplay_SelectedIndexChanged);
        }

        public bool CanChangeSelection
        {
            get { return canChangeSelection; }
            set { canChangeSelection = value; }
        }

        public int SelectedMove
        {
            get { return selectedMove; }
            set
            {
                if (selectedMove != value)
                {
                    selectedMove = value;
                    ShowSelection();
                    if (SelectedMoveChanged != null)
                    {
                        SelectedMoveChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        public void Populate(GameSession session, IList<Action> history)
        {
            TwoPlayerGame game = session as TwoPlayerGame;
            BeginUpdate();
            Items.Clear();
            Columns[0].Text = session.PlayerNameAndScore(0);
            Columns[1].Text = session.PlayerNameAndScore(1);
            for (int i = 0; i < history.Count; i++)
            {
                Action action = history[i];
                if (action is Draw || action.PlayerNumber < 0 || action.PlayerNumber > 1)
                {
                    continue;
                }
                string[] cells = new string[] { "", "" };
                if (game != null && game.GetAIPlayer(action.PlayerNumber) != null)
                {
                    cells[action.PlayerNumber] = action.ToStringOpponentView();
                }
                else
                {
                    cells[action.PlayerNumber] = action.ToString();
                }
                ListViewItem item = new ListViewItem(cells);
                item.Tag = i;
                Items.Add(item);
            }
            EndUpdate();
            ShowSelection();
        }

        /// <summary>
        /// The row of the last listed move at or before SelectedMove, or null.
        /// </summary>
        private ListViewItem ShownItem()
        {
            ListViewItem shown = null;
            foreach (ListViewItem item in Items)
            {
                if ((int)item.Tag <= selectedMove)
                {
                    shown = item;
                }
            }
            return shown;
        }

        private void ShowSelection()
        {
            showingSelection = true;
            SelectedItems.Clear();
            ListViewItem shown = ShownItem();
            if (shown != null)
            {
                shown.Selected = true;
                shown.EnsureVisible();
            }
            showingSelection = false;
        }

        /// <summary>
        /// Only a row other than the highlighted one selects a move: Mono selects the highlighted
        /// row again when the list is first shown.
        /// </summary>
        private void VsHistoryDisplay_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (showingSelection || SelectedItems.Count != 1 || SelectedItems[0] == ShownItem())
            {
                return;
            }
            if (canChangeSelection)
            {
                SelectedMove = (int)SelectedItems[0].Tag;
            }
            else
            {
                ShowSelection();
            }
        }
    }
}
