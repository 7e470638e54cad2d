// Stand-in for the outside SearchableControls library: a ListView that comes with a context menu
// of its own, for its users to merge their menu items into.
using System.Windows.Forms;

namespace SearchableControls
{
    public class SearchableListView : ListView
    {
        public SearchableListView()
        {
            ContextMenuStrip = new ContextMenuStrip();
        }
    }
}
