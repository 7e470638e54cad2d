using System.Windows.Forms;
using Action = Torbevik.GameLogic.Action;

namespace Torbevik.Display
{
    /// <summary>
    /// The duplicate game's history: every draw and play so far, oldest first.
    /// </summary>
    public class HistoryDisplay : ListBox
    {
        public void Populate()
        {
            BeginUpdate();
            Items.Clear();
            foreach (Action action in Program.MainDisplay.ActualGamePosition.History)
            {
                Items.Add(action);
            }
            EndUpdate();
        }
    }
}
