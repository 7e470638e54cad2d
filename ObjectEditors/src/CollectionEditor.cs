using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.ComponentModel;
using Zaldeno.WinControls;

namespace ObjectEditors
{
    /// <summary>
    /// Object collection editor.
    /// Works on any "ICollection", displaying the raw contents.
    /// </summary>
	public partial class CollectionEditor : ListViewEx
	{
        ICollection target;
        bool readOnly;
        EventHandler targetContentsChanged;

        Type columnsSetUpForType;
        List<PropertyMapping> propertiesUsed;

        string[] onlyShow;
        string[] dontShow;

        #region Constructor

        public CollectionEditor()
        {
            InitializeComponent();

            // Start populating
            timer1.Start();

            // Hook context menu events
            deleteToolStripMenuItem.Click += new EventHandler(deleteToolStripMenuItem_Click);
            editToolStripMenuItem.Click += new EventHandler(editToolStripMenuItem_Click);
            copyToolStripMenuItem.Click += new EventHandler(copyToolStripMenuItem_Click);
            newToolStripMenuItem.Click += new EventHandler(newToolStripMenuItem_Click);

            // Merge our context menu with any one already present. This is
            // to allow the user to have their own context menu, with a 
            // reference onto the collection editor. When they right click,
            // the collection editor menu items show, with the user's below.
            MergeContextMenus(this.ContextMenuStrip, this.contextMenuStrip1);
            
            this.ContextMenuStrip.Opening += new CancelEventHandler(ContextMenuStrip_Opening);
        }

        void newToolStripMenuItem_Click(object sender, EventArgs e) {
            NewItem();
        }

        public void NewItem() {
            IList iList = target as IList;
            if (iList != null) {
                Type type = GetContainedType();
                // Both GetContainedType and this constructor lookup can return null; the menu item
                // is only visible when neither does, but a direct call to NewItem does not check.
                ConstructorInfo constructorInfo = type.GetConstructor(new Type[] { });
                object newObject = constructorInfo.Invoke(null);
                ObjectEditorForm editor = new ObjectEditorForm(newObject, "New " + NiceString(type.Name));
                DialogResult result = editor.ShowDialog();
                editor.Dispose();
                // Any result other than Cancel, including closing the dialog another way, adds the
                // new object to the list.
                if (result != DialogResult.Cancel) {
                    iList.Add(newObject);
                }
            }
        }

        void editToolStripMenuItem_Click(object sender, EventArgs e)
        {
            EditItems();
        }

        private void EditItems() {
            if (ReadOnly) {
                return;
            }
            if (SelectedItems.Count == 0) {
                return;
            }
            List<object> objects = new List<object>();
            foreach (ListViewItem listViewItem in SelectedItems) {
                objects.Add(listViewItem.Tag);
            }
            // The dialog edits the selected objects in place. Any changes show up on a later timer
            // tick when PropertiesChanged notices the new values.
            using (ObjectEditorForm editor = new ObjectEditorForm(objects.ToArray(), "Edit row")) {
                editor.ShowDialog();
            }
        }

        void ContextMenuStrip_Opening(object sender, CancelEventArgs e) {
            deleteToolStripMenuItem.Enabled = !ReadOnly;
            editToolStripMenuItem.Enabled = !ReadOnly;
            newToolStripMenuItem.Enabled = !ReadOnly;
        }

        void copyToolStripMenuItem_Click(object sender, EventArgs e) {
            Copy();
        }

        private void Copy() {
            StringBuilder stringBuilder = new StringBuilder();
            bool firstRow = true;
            // Rows are separated by newlines and cells by tabs, in the order of the columns.
            foreach (ListViewItem listViewItem in SelectedItems) {
                if (!firstRow)
                    stringBuilder.Append(System.Environment.NewLine);
                firstRow = false;
                List<string> rowText = GetRowText(listViewItem.Tag);
                bool firstCell = true;
                foreach (string cellText in rowText) {
                    if (!firstCell)
                        stringBuilder.Append('\t');
                    firstCell = false;
                    stringBuilder.Append(cellText);
                }
            }
            // Nothing is placed on the clipboard when no rows are selected, so the clipboard keeps
            // its current contents.
            if (stringBuilder.Length > 0)
			    Clipboard.SetText(stringBuilder.ToString());
        }

        void deleteToolStripMenuItem_Click(object sender, EventArgs e) {
            DeleteSelectedItems();
        }

        public void DeleteSelectedItems() {
            if (ReadOnly) {
                return;
            }
            if (SelectedItems.Count == 0) {
                return;
            }
            if (MessageBox.Show("Really delete?", "", MessageBoxButtons.YesNo) != DialogResult.Yes) {
                return;
            }
            // Record the first selected position so that, after the deletions, the item now in
            // that place, or the last item, can be selected.
            int index = SelectedIndices[0];
            foreach (ListViewItem listViewItem in SelectedItems) {
                // For dictionaries the entry is found by reference equality on its value, and only
                // the first matching key is removed.
                IDictionary iDictionary = target as IDictionary;
                if (iDictionary != null) {
                    foreach (DictionaryEntry pair in iDictionary) {
                        if (pair.Value == listViewItem.Tag) {
                            iDictionary.Remove(pair.Key);
                            break;
                        }
                    }
                }
                else {
                    IList iList = target as IList;
                    if (iList != null) {
                        iList.Remove(listViewItem.Tag);
                    }
                    else {
                        throw new Exception("Cannot delete entry");
                    }
                }
            }
            // Items still holds the deleted rows until the next Populate, so the index is clamped
            // against the current item count.
            if (Items.Count > 0) {
                if (index >= Items.Count) {
                    index = Items.Count - 1;
                }
                Items[index].Selected = true;
            }
        }
        
        public static void MergeContextMenus(ContextMenuStrip target, ContextMenuStrip source) {
            // The items are copied into a separate list first, because adding a ToolStripItem to
            // another strip removes it from source.Items, which would break the enumeration.
            List<ToolStripItem> toolStripItems = new List<ToolStripItem>();
            foreach (ToolStripItem toolStripItem in source.Items) {
                toolStripItems.Add(toolStripItem);
            }
            foreach (ToolStripItem toolStripItem in toolStripItems) {
                target.Items.Add(toolStripItem);
            }
        }

        #endregion

        /// <summary>
        /// Collection to edit. Set to a different collection to start editing.
        /// </summary>
        [Browsable(false)]
		public ICollection Target {
			get {
				return target;
			}
			set {
                target = value;
				Populate();
			}
		}

        #region ReadOnly

        /// <summary>
        /// Set ReadOnly to 'true' to make the editor read-only.
        /// Prevents "New", "Edit" and "Delete".
        /// </summary>
        public bool ReadOnly {
            get {
                return readOnly;
            }
            set {
                readOnly = value;
            }
        }
        #endregion

        #region Populate

        /// <summary>
        /// Bulds up the editor, if the collection has changed.
        /// </summary>
		private void Populate()
		{
            if (target == null) {
                Items.Clear();
                return;
            }
            IList iList = target as IList;
            // New is shown only for lists whose element type has a public parameterless
            // constructor, because NewItem constructs the row with it.
            Type containedType = GetContainedType();
            newToolStripMenuItem.Visible = (iList != null && containedType != null && containedType.GetConstructor(new Type[] { }) != null);
            AllowRowReorder = (iList != null);
			// Populate runs every 200 ms from timer1, so this check keeps the list from being
			// rebuilt when nothing visible has changed.
			if (PropertiesChanged()) {
                // TargetContentsChanged is raised here, before the rows are rebuilt, and also on
                // the first population of a non-empty collection.
                if (targetContentsChanged != null) {
                    targetContentsChanged(this, EventArgs.Empty);
                }

                int selectedIndex;
                if (SelectedIndices.Count > 0) {
                    selectedIndex = SelectedIndices[0];
                }
                else {
                    selectedIndex = -1;
                }
				SuspendLayout();
                SetUpColumnsAndPropertyMap();

                int rowIndex = 0;
                // Rows are matched to existing ListViewItems by reference, searching only from
                // rowIndex onward, so each object keeps its item and only moved rows are
                // relocated. An object that appears twice in the collection gets a second item,
                // since the first match has already been passed.
                IEnumerator enor = GetEnumerator();
                while (enor.MoveNext()) {
                    object rowObject = enor.Current;
                    List<string> rowText = GetRowText(rowObject);
                    bool found=false;
                    for (int i = rowIndex; i != Items.Count; i++) {
                        ListViewItem listViewItem = Items[i];
                        if ((listViewItem.Tag) == rowObject) {
                            found = true;
                            // Update
                            bool textChanged = false;
                            {
                                int j = 0;
                                // SubItems and rowText have the same count here, because both come
                                // from propertiesUsed for the current columnsSetUpForType, which
                                // is why indexing rowText[j] stays in range.
                                foreach (ListViewItem.ListViewSubItem subItem in listViewItem.SubItems) {
                                    if (!subItem.Text.Equals(rowText[j])) {
                                        textChanged = true;
                                        break;
                                    }
                                    j++;
                                }
                            }
                            if (textChanged) {
                                listViewItem.SubItems.Clear();
                                listViewItem.SubItems.AddRange(rowText.ToArray());
                                // SubItems.AddRange appends after the item's own text, so after
                                // Clear the first entry is a stale empty cell; removing index 0
                                // leaves exactly rowText, with rowText[0] as the item text.
                                listViewItem.SubItems.RemoveAt(0);
                            }
                            if (i != rowIndex) {
                                Items.Remove(listViewItem);
                                Items.Insert(rowIndex, listViewItem);
                            }
                            break;
                        }
                    }
                    if (!found) {
                        // Insert new row
                        ListViewItem listViewItem = new ListViewItem(rowText.ToArray());
                        listViewItem.Tag = rowObject;
                        Items.Insert(rowIndex, listViewItem);
                    }
                    rowIndex++;
                }
                // Trim off any extra rows
                while (Items.Count > rowIndex) {
                    Items.RemoveAt(Items.Count - 1);
                }
                // ColumnContent sizes to the cell text only, and HeaderSize also fits the header
                // text.
                if (HeaderStyle == ColumnHeaderStyle.None) {
                    // If we do have a zero width version of the original control,
                    // this does not work (shows 0 width columns):
                    AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
                }
                else {
                    // This is needed to auto size the header row:
                    AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
                }
                // Restore the previous selection by position and clamp it to the new last row if
                // the list got shorter.
                if (Items.Count > 0 && selectedIndex != -1) {
                    if (selectedIndex >= Items.Count) {
                        selectedIndex = Items.Count - 1;
                    }
                    Items[selectedIndex].Selected = true;
                    Items[selectedIndex].EnsureVisible();
                }
                // Snapshot the watched property values after the rebuild so the next timer tick's
                // PropertiesChanged compares against what is now on screen.
                RecordOriginalProperties();
                
				ResumeLayout();
			}
		}

        /// <summary>
        /// Returns enumerator over rows
        /// </summary>
        private IEnumerator GetEnumerator() {
            IEnumerator enor;
            System.Collections.IDictionary dict = target as IDictionary;
            if (dict != null) {
                enor = dict.Values.GetEnumerator();
            }
            else {
                enor = target.GetEnumerator();
            }
            return enor;
        }

        /// <summary>
        /// Check all the specific properties that we are watching, for changes, and return true if so.
        /// </summary>
        private bool PropertiesChanged() {
            // The first pass reports a change only if the collection has at least one row, so an
            // empty collection leaves the columns and items untouched until something is added.
            if (propertiesUsed == null)
                return GetEnumerator().MoveNext(); // No previous information, so just get it the first time through
            // Without watched properties the loop below sees nothing, so rows added or removed are
            // told by the count.
            if (target.Count != Items.Count)
                return true;
            foreach (PropertyMapping propertyMapping in propertiesUsed) {
                // A different item count, or no recorded snapshot, means rows were added or
                // removed, so a rebuild is needed without reading property values.
                if (propertyMapping.originals == null || propertyMapping.originals.Count != Items.Count)
                    return true;
                IEnumerator enor = GetEnumerator();
                int i = 0;
                while (enor.MoveNext()) {
                    if (i >= Items.Count)
                        return true;
                    // Reference comparison: a reordered collection or a replaced element counts as
                    // a change even if every property value matches.
                    if (enor.Current != Items[i].Tag)
                        return true;
                    try {
                        object value = propertyMapping.propertyInfo.GetValue(Items[i].Tag, null);
                        if (!SafeEquals(value, propertyMapping.originals[i]))
                            return true;
                    }
                    catch { }
                    i++;
                }
                if (i != Items.Count)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Compare two values in a null-safe way.
        /// </summary>
        private bool SafeEquals(object a, object b) {
            if (a == null)
                return b == null;
            return a.Equals(b);
        }

        /// <summary>
        /// Go through all the specific properties that we are watching, and make a note of their current values.
        /// </summary>
        private void RecordOriginalProperties() {
            if (propertiesUsed != null) {
                for (int propertyIndex = 0; propertyIndex != propertiesUsed.Count; propertyIndex++) {
                    PropertyMapping propertyMapping = propertiesUsed[propertyIndex];
                    propertyMapping.originals = new List<object>();
                    // As the current contents at the specific properties
                    foreach (ListViewItem listViewItem in Items) {
                        try {
                            propertyMapping.originals.Add(propertyMapping.propertyInfo.GetValue(listViewItem.Tag, null));
                        }
                        catch {
                            propertyMapping.originals.Add(null);
                        }
                    }
                }
            }
        }

        #endregion
        
        /// <summary>
        /// Fired whenever the object collection is modified.
        /// </summary>
        public event EventHandler TargetContentsChanged {
            add {
                targetContentsChanged += value;
            }
            remove {
                targetContentsChanged -= value;
            }
        }

        #region Column info

        /// <summary>
        /// Given an object in the collection, construct the contents of the row to
        /// display for it. First step is to check whether there is a public method
        /// on the object type which returns a 'nice' replacement for the text. This 
        /// is for flexibility in reporting and in more complex structures. If this is 
        /// not found, then we just call ToString() to get the default string for the object. 
        /// </summary>
        private List<string> GetRowText(object rowObject) {
            // All rows must be instances of the type the columns were built for; a row of another
            // type stops population with an exception rather than reading the wrong properties.
            if (!columnsSetUpForType.IsInstanceOfType(rowObject))
                throw new Exception("Value found of the incorrect type");
            List<string> list = new List<string>();
            foreach (PropertyMapping propertyMapping in propertiesUsed) {
                string result = null;
                if (propertyMapping.stringMethod != null) {
                    try {
                        result = (string)propertyMapping.stringMethod.Invoke(rowObject, null);
                    }
                    catch (TargetInvocationException ex) {
                        result = "Error: " + ex.InnerException.Message;
                    }
                }
                if (result == null) {
                    try {
                        object value = propertyMapping.propertyInfo.GetValue(rowObject, null);
                        if (value == null) {
                            result = "";
                        }
                        else {
                            // Only the first line of a multi-line value is shown, so every row
                            // keeps a single line of height.
                            string s = value.ToString().Trim();
                            int index = s.IndexOf(Environment.NewLine);
                            if (index == -1) {
                                result = s;
                            }
                            else {
                                result = s.Substring(0, index);
                            }
                        }
                    }
                    catch (TargetInvocationException ex) {
                        result = "Error: " + ex.InnerException.Message;
                    }
                    catch (Exception ex) {
                        result = "Error: " + ex.Message;
                    }
                }
                list.Add(result);
            }
            return list;
        }
        
        /// <summary>
        /// Rebuilds the columns and the property map when the contained type has changed.
        /// </summary>
        private void SetUpColumnsAndPropertyMap() {
            // With an empty collection the columns and property map from the previous type are
            // kept; GetRowText relies on columnsSetUpForType and propertiesUsed being set before
            // any row is built.
            if (target.Count != 0) {
                Type type = GetContainedType();

                // Columns are rebuilt only when the element type changes; ForceRepopulate clears
                // columnsSetUpForType to force a rebuild after the filters change.
                if (columnsSetUpForType != type) {
                    // Need to rebuild the columns
                    Columns.Clear();
                    propertiesUsed = new List<PropertyMapping>();
                    foreach (PropertyInfo propertyInfo in type.GetProperties()) {
                        bool show = false;
                        // OnlyShow takes priority: when it has entries, DontShow is ignored. An
                        // empty array counts the same as null.
                        if (onlyShow != null && onlyShow.Length > 0) {
                            foreach (string showItem in onlyShow) {
                                if (showItem == propertyInfo.Name) {
                                    show = true;
                                    break;
                                }
                            }
                        }
                        else if (dontShow != null && dontShow.Length > 0) {
                            show = true;
                            foreach (string showItem in dontShow) {
                                if (showItem == propertyInfo.Name) {
                                    show = false;
                                    break;
                                }
                            }
                        }
                        else {
                            show = true;
                        }
                        if (show) {
                            // Properties whose type implements ICollection get no column, because
                            // one cell cannot show a collection, and nor do indexers, which cannot be
                            // read without index arguments.
                            if (propertyInfo.PropertyType.GetInterface("ICollection") == null && propertyInfo.GetIndexParameters().Length == 0) {
                                Columns.Add(NiceString(propertyInfo.Name));

                                PropertyMapping propertyMapping = new PropertyMapping();
                                propertyMapping.propertyInfo = propertyInfo;
                                propertyMapping.originals = null;
                                // An optional public parameterless method named after the property
                                // plus "String" (for example NameString for Name) supplies the
                                // cell text; if it returns null the property value is used
                                // instead.
                                propertyMapping.stringMethod = type.GetMethod(propertyInfo.Name + "String", new Type[] { });
                                propertiesUsed.Add(propertyMapping);
                            }
                        }
                    }
                    columnsSetUpForType = type;
                }
            }
        }
        
        internal class PropertyMapping {
            internal PropertyInfo propertyInfo;
            internal MethodInfo stringMethod;
            internal List<object> originals;
        }

        /// <summary>
        /// Get the type of the rows contained in this collection. If it has a dictionary
        /// interface, then this is the Value part, else it is the list's item type
        /// </summary>
        private Type GetContainedType() {
            // The generic IDictionary<,> and IList<> interfaces are recognised, and the first one
            // found decides. Any other collection holds rows of its first row's type, and gives null
            // while it is empty.
            foreach (Type iface in target.GetType().GetInterfaces()) {
                Type[] genericArguments = iface.GetGenericArguments();
                if (genericArguments.Length > 0) {
                    if (iface.Name == "IDictionary`2") {
                        return genericArguments[1];
                    }
                    if (iface.Name == "IList`1") {
                        return genericArguments[0];
                    }
                }
            }
            IEnumerator enor = GetEnumerator();
            return enor.MoveNext() ? enor.Current.GetType() : null;
        }
        
        /// <summary>
        /// Construct a string from the specified string, adding spaces where needed etc.
        /// </summary>
        public static string NiceString(string original) {
            return original.Substring(0, 1).ToUpper() +
                System.Text.RegularExpressions.Regex.Replace(original.Substring(1), "([A-Z]+)", " $1").ToLower().Trim();
        }

        #endregion
        
        private void timer1_Tick(object sender, EventArgs e) {
            Populate();
        }
        
        void CollectionEdit_KeyDown(object sender, KeyEventArgs e) {
            // SuppressKeyPress stops the key from being handled again as a character.
            if (e.KeyCode == Keys.C && e.Modifiers == Keys.Control) {
                e.SuppressKeyPress = true;
                Copy();
                return;
            }
            if (e.KeyCode == Keys.Return && e.Modifiers==Keys.None) {
                e.SuppressKeyPress = true;
                EditItems();
                return;
            }
            // Delete is handled whatever modifier keys are held.
            if (e.KeyCode == Keys.Delete) {
                DeleteSelectedItems();
            }
        }

        private void CollectionEditor_DoubleClick(object sender, EventArgs e) {
            EditItems();
        }

        /// <summary>
        /// Override drag to fix ordering if dropped in edit mode
        /// </summary>
        protected override void OnDragDrop(DragEventArgs e) {
            // ItemDragging has to be read before base.OnDragDrop, which ends the drag and resets
            // it.
            bool itemWasBeingDragged = ItemDragging;
            base.OnDragDrop(e);
            if (itemWasBeingDragged) {
                IList iList = this.target as IList;
                int index = 0;
                // After a reorder the list view holds the new order, so the target list is
                // overwritten slot by slot to match it; any extra trailing entries are removed
                // afterwards.
                foreach (ListViewItem listViewItem in this.Items) {
                    iList[index] = listViewItem.Tag;
                    index++;
                }
                while (iList.Count > index) {
                    iList.RemoveAt(index);
                }
            }
        }

        /// <summary>
        /// Set onlyShow to contain a list of property names. Only these will be displayed in the editor.
        /// Set to null to show all properties
        /// </summary>
        public string[] OnlyShow {
            get {
                return onlyShow;
            }
            set {
                onlyShow = value;
                ForceRepopulate();
            }
        }

        /// <summary>
        /// Set dontShow to contain a list of property names to suppress, all other property names will be shown.
        /// Set to null to show all properties
        /// </summary>

        public string[] DontShow {
            get {
                return dontShow;
            }
            set {
                dontShow = value;
                ForceRepopulate();
            }
        }

        /// <summary>
        /// Totally repopulate the control.
        /// </summary>
        private void ForceRepopulate() {
            Items.Clear();
            columnsSetUpForType = null;
            Populate();
        }
    }
}
#pragma warning restore 1591
