/*
 * Shows the public instance fields and the readable, writable, non-indexed public properties of
 * one or more target objects as rows, each a label and an editing control, and writes edits back
 * to the targets. Populate reads each member into a snapshot list, with null where the targets
 * disagree, and BuildDisplay replaces all rows only when that snapshot differs from the one last
 * shown. A timer calls Populate on each tick so changes made elsewhere appear. AddControl picks a
 * control by trying the value's type in a fixed order, and each control's Tag holds the member it
 * edits. Edit handlers call SetValue, which records originals for Cancel, writes to each target
 * and raises TargetContentsChanged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace ObjectEditors
{
    /// <summary>
    /// Setting Target, Targets or ToolTip repopulates at once, and the timer started in the
    /// constructor repopulates again on every tick, so rows follow the targets without an explicit
    /// refresh.
    /// </summary>
    public class ObjectEditor : FlowLayoutPanel
    {
        /// <summary>
        /// The objects edited together, stored as the array given. Members are found on the first
        /// one's type and then read from each target, so every target is expected to have them;
        /// null shows no rows.
        /// </summary>
        object[] targets;    
        /// <summary>
        /// When set, every row built afterwards gets the tool tip text "Editable value" on its
        /// panel and all its children.
        /// </summary>
        ToolTip toolTipToUse;        
        /// <summary>
        /// Greater than zero only while this class clears its own controls; the Leave handlers
        /// check it is zero before writing.
        /// </summary>
        int internalCall;

        System.ComponentModel.IContainer components;
        System.Windows.Forms.Timer timer1;

        /// <summary>
        /// The rows last built, in display order: properties first, then fields. Populate compares
        /// a fresh read against it entry by entry, and SetValue updates entries after a successful
        /// edit so that comparison finds no difference.
        /// </summary>
        List<ControlAndData> populatedControlsAndData = new List<ControlAndData>();
        /// <summary>
        /// One row: the member's type, the value shared by all targets or null, the PropertyInfo or
        /// FieldInfo as tag, and the label text.
        /// </summary>
        internal class ControlAndData
        {
            internal Type type;
            internal object data;
            internal object tag;
            internal string name;
            /// <summary>
            /// Two rows are equal only when type, tag, name and value all match; the value check
            /// treats two nulls as equal. The argument must be a ControlAndData, as the cast is
            /// unchecked.
            /// </summary>
            public override bool Equals(object obj)
            {
                ControlAndData other = (ControlAndData)obj; 
                return type.Equals(other.type) && tag.Equals(other.tag) && name.Equals(other.name) && (data == null ? other.data == null : data.Equals(other.data));
            }            
            /// <summary>
            /// Combines the same four fields with XOR.
            /// </summary>
            public override int GetHashCode()
            {
                return type.GetHashCode() ^ data.GetHashCode() ^ tag.GetHashCode() ^ name.GetHashCode();
            }
        }

        /// <summary>
        /// The timer exists once InitializeComponent has run, so it must come before Start.
        /// </summary>
        public ObjectEditor()
        {
            InitializeComponent();
            timer1.Start();
        }
        
        public object Target
        {
            get 
            {
                // No targets reads as null; more than one throws, since there is no single object
                // to return.
                if (targets == null || targets.Length == 0)
                    return null;
                if (targets.Length == 1)
                    return targets[0];
                throw new Exception("Target property only valid when there is just one target");
            }
            set 
            {
                // Null clears the editor through Targets; any other value becomes a one-element
                // array.
                if (value == null)
                {
                    this.Targets = null;
                    return;
                }
                this.Targets = new object[] { value };
            }
        }
        public object[] Targets
        {
            get { return targets; }
            // Populate reads the new targets immediately, so the array must hold at least one
            // object when not null.
            set { targets = value; Populate(); }
        }
        public ToolTip ToolTip
        {
            get { return toolTipToUse; }
            set { toolTipToUse = value; Populate(); }
        }

        
        /// <summary>
        /// Builds a fresh snapshot from the targets and rebuilds the rows only when it differs from
        /// the last one. The timer calls this repeatedly, so for unchanged targets it does no more
        /// than read values.
        /// </summary>
        void Populate()
        {
            if (targets == null)
            {
                // The counter must be raised before Clear, because removing a focused control
                // fires its Leave handler.
                internalCall++;
                Controls.Clear();
                internalCall--;
                // Forgetting the snapshot makes the next target, even the same one, rebuild.
                populatedControlsAndData.Clear();
                return;
            }

            List<ControlAndData> newPopulatedControlsAndData = new List<ControlAndData>();
            // Only the first target's type is inspected; the other targets are read through the
            // same member infos.
            Type type = TargetType();
            foreach (PropertyInfo propertyInfo in type.GetProperties())
            {
                // An indexer needs index arguments to be read, so it is no member to edit.
                if (propertyInfo.CanRead && propertyInfo.CanWrite && propertyInfo.GetIndexParameters().Length == 0)                
                {
                    ControlAndData controlAndData = new ControlAndData();
                    controlAndData.type = propertyInfo.PropertyType;
                    controlAndData.tag = propertyInfo;                    
                    controlAndData.name = CollectionEditor.NiceString(propertyInfo.Name);
                    // Holds the common value, or null when any target's value differs from the
                    // first.
                    controlAndData.data = GetValueArray(propertyInfo, targets);
                    newPopulatedControlsAndData.Add(controlAndData);
                }
            }
            foreach (FieldInfo fieldInfo in type.GetFields())
            {
                // Static fields are shared by all instances and are left out.
                if (!fieldInfo.IsStatic)
                {
                    ControlAndData controlAndData = new ControlAndData();
                    controlAndData.type = fieldInfo.FieldType;
                    controlAndData.tag = fieldInfo;
                    controlAndData.name = CollectionEditor.NiceString(fieldInfo.Name);
                    controlAndData.data = GetValueArray(fieldInfo, targets);
                    newPopulatedControlsAndData.Add(controlAndData);
                }
            }
            // Rows match only when counts agree and each pair is equal in order. Example: a
            // property going from 3 to 4 on a target, whether changed here or elsewhere, makes one
            // pair differ and every row is rebuilt.
            bool same = true;
            if (populatedControlsAndData.Count == newPopulatedControlsAndData.Count)
            {
                int index = 0;
                foreach (ControlAndData controlAndData in newPopulatedControlsAndData)
                {
                    if (!controlAndData.Equals(populatedControlsAndData[index]))
                    {
                        same = false;
                        break;
                    }
                    index++;
                }
            }
            else
            {
                same = false;
            }
            if (!same)
            {
                // The new snapshot must be stored first, because BuildDisplay builds from the
                // field, not from a parameter.
                populatedControlsAndData = newPopulatedControlsAndData;
                BuildDisplay();                
            }            
        }

        /// <summary>
        /// Replaces all rows with one panel per snapshot entry, in snapshot order, then raises
        /// TargetContentsChanged. SetValue also calls it after a failed property write; the
        /// snapshot still holds the value shown before, so the control reverts to that.
        /// </summary>
        void BuildDisplay()
        {
            // Layout is suspended so the flow layout runs once after all rows are added.
            this.SuspendLayout();
            // Clearing removes a focused text box, number box or date picker, which fires its Leave
            // handler. The counter makes those handlers skip writing back during the rebuild.
            internalCall++;
            this.Controls.Clear();
            internalCall--;
            foreach (ControlAndData controlAndData in populatedControlsAndData)
            {
                AddControl(controlAndData.type, controlAndData.data, controlAndData.tag, controlAndData.name);
            }
            this.ResumeLayout();

            if (targetContentsChanged != null)
                targetContentsChanged(this, EventArgs.Empty);
        }

        Type TargetType()
        {
            // Reads index zero, so callers need a non-empty array.
            return targets[0].GetType();
        }

        /// <summary>
        /// Builds one row and adds it to this panel. Each attempt below unboxes data with a cast
        /// inside try; a cast to the wrong type throws, is swallowed, and leaves control null for
        /// the next attempt. The order is: unknown value, DateTime, enum, float, double, int, bool,
        /// string named like a password, other string, Color, and an Edit button for anything else.
        /// </summary>
        string AddControl(Type type, object data, object tag, string name)
        {
            // Null means the value is null or the targets disagree. Example: two targets with
            // names "a" and "b" give null, which becomes "" here, so an empty text box is shown;
            // types without a parameterless constructor, other than string, keep null.
            if (data == null)
            {
                // see if an empty object of it can be created
                ConstructorInfo info = type.GetConstructor(Type.EmptyTypes);              
                if (info != null)
                {
                    data = info.Invoke(null);
                }
                else
                {
                    if (type == typeof(string))
                    {
                        data = "";                        
                    }
                }
            }

            FlowLayoutPanel panel = new FlowLayoutPanel();
            
            Label label = new Label();
            label.Text = name;
            label.TextAlign = ContentAlignment.MiddleLeft;

            Control control = null;

            // A value that could not be made gets a plain text box whose Leave handler parses the
            // text with the member type's static Parse, if it has one.
            if (data == null)
            {
                try
                {
                    TextBox textBox = new TextBox();
                    textBox.Leave += new EventHandler(nulltextBox_Leave);
                    control = textBox;
                }
                catch { }
            }
            if (control == null)
            {
                // trick with DateTime picker                                    
                try
                {
                    // Unboxing needs the exact type, so any value but a boxed DateTime throws
                    // here.
                    DateTime dateTime = (DateTime)data;
                    DateTimePicker dateTimePicker = new DateTimePicker();
                    dateTimePicker.Format = DateTimePickerFormat.Custom;
                    // Day, month, four-digit year, then 24-hour time.
                    dateTimePicker.CustomFormat = "dd/MM/yyyy  HH:mm:ss";
                    dateTimePicker.Value = dateTime;
                    dateTimePicker.Width = 140;
                    dateTimePicker.Leave += new EventHandler(picker_Leave);
                    control = dateTimePicker;
                }
                catch { }                
            }

            // Reached only when data is not null, since the null branch always sets control.
            if (control == null && type.IsEnum)
            {
                ComboBox comboBox = new ComboBox();
                comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                foreach (object obj in Enum.GetValues(type))
                {
                    // Items follow Enum.GetValues order, which comboBox_SelectedIndexChanged
                    // relies on to map a selected index back to a value.
                    comboBox.Items.Add(CollectionEditor.NiceString(obj.ToString()));
                    if (obj.Equals(data))
                    {
                        comboBox.SelectedIndex = comboBox.Items.Count - 1;
                    }
                }
                control = comboBox;
                // Attached after the initial selection, so choosing the current value here writes
                // nothing back.
                comboBox.SelectedIndexChanged += new EventHandler(comboBox_SelectedIndexChanged);
            }

            if (control == null)
            {
                try
                {
                    // A boxed int or double fails this cast and moves on to its own branch below.
                    float d = (float)data;
                    NumericUpDown numericUpDown = new NumericUpDown();
                    // The widest range decimal allows, so setting Value cannot fall outside the
                    // limits.
                    numericUpDown.Minimum = decimal.MinValue;
                    numericUpDown.Maximum = decimal.MaxValue;
                    // A float outside decimal's range throws here, is caught, and the row falls
                    // through to later branches.
                    numericUpDown.Value = (decimal)d;

                    numericUpDown.DecimalPlaces = 2;

                    numericUpDown.Leave += new EventHandler(numericUpDown_Leave_float);

                    control = numericUpDown;
                }
                catch { }
            }
            if (control == null)
            {
                try
                {
                    double d = (double)data;
                    NumericUpDown numericUpDown = new NumericUpDown();
                    numericUpDown.Minimum = decimal.MinValue;
                    numericUpDown.Maximum = decimal.MaxValue;
                    numericUpDown.Value = (decimal)d;

                    numericUpDown.DecimalPlaces = 2;

                    numericUpDown.Leave += new EventHandler(numericUpDown_Leave_double);

                    control = numericUpDown;
                }
                catch { }
            }
            if (control == null)
            {
                try
                {
                    int d = (int)data;
                    NumericUpDown numericUpDown = new NumericUpDown();
                    numericUpDown.Minimum = decimal.MinValue;
                    numericUpDown.Maximum = decimal.MaxValue;
                    // Converts implicitly, as every int fits in a decimal.
                    numericUpDown.Value = d;

                    numericUpDown.Width = 55;

                    numericUpDown.DecimalPlaces = 0;
                    numericUpDown.Leave += new EventHandler(numericUpDown_Leave_int);

                    control = numericUpDown;
                }
                catch { }
            }
            if (control == null)
            {
                try
                {

                    // Unlike the other editors, a check box writes on every change rather than on
                    // Leave.
                    bool b = (bool)data;
                    CheckBox checkBox = new CheckBox();
                    checkBox.Checked = b;
                    checkBox.AutoSize = true;
                    checkBox.CheckedChanged += new EventHandler(checkBox_CheckedChanged);
                    control = checkBox;
                }
                catch { }
            }
            if (control == null)
            {
                // Only string members whose name contains "password", in any case, get the masked
                // box.
                if (name.ToLower().Contains("password"))
                {
                    try
                    {
                        string s = (string)data;
                        TextBox textBox = new TextBox();
                        textBox.Text = s;
                        if (name.ToLower().Contains("password"))
                        {
                            textBox.PasswordChar = '*';
                        }
                        textBox.Leave += new EventHandler(textBox_Leave);
                        control = textBox;
                    }
                    catch { }
                }
            }
            if (control == null)
            {
                try
                {
                    // Any other string, including "" made above for differing targets, gets an
                    // expandable text box.
                    string s = ((string)data);

                    MiscControls.ExpandableTextBox textBox = new MiscControls.ExpandableTextBox();
                    textBox.Text = s;
                    textBox.Width = 140;

                    // Single-line text widens the box to its measured width, never below 140.
                    // Example: text measuring 200 pixels gives width 200, text measuring 90 keeps
                    // 140.
                    if (!s.Contains(Environment.NewLine))
                    {
                        // its only one line so fit it
                        int stringWidth;
                        using (Graphics graphics = textBox.CreateGraphics())
                            stringWidth = graphics.MeasureString(s, textBox.Font).ToSize().Width;
                        if (stringWidth > textBox.Width)
                        {
                            textBox.Width = stringWidth;
                        }
                    }

                    textBox.Leave += new EventHandler(expandableTextBox_Leave);
                    control = textBox;
                }
                catch { }
            }

            if (control == null)
            {
                try
                {
                    // A boxed Color becomes a button painted in that colour.
                    Color c = (Color)data;


                    Button button = new Button();
                    button.AutoSize = true;
                    button.BackColor = c;
                    // 384 is just over half of 765, the largest sum. Example: (100,100,100) sums
                    // to 300 and gets white text; (200,200,200) sums to 600 and gets black.
                    if (c.R + c.G + c.B < 384)
                    {
                        button.ForeColor = Color.White;
                    }
                    else
                    {
                        button.ForeColor = Color.Black;
                    }
                    button.Text = ColorToName(c);
                    button.Click += new EventHandler(colorButton_Click);
                    control = button;
                }
                catch { }
            }

            
            // Anything else is edited in a nested editor opened from this button.
            if (control == null)
            {
                // we must have an object - so give it an edit button
                try
                {
                    Button button = new Button();
                    button.AutoSize = true;
                    button.Text = "Edit";
                    button.Click += new EventHandler(editObjectButton_Click);
                    control = button;
                }
                catch { }                                
            }

            if (control != null)
            {
                label.Font = Font;
                // The label is at least as tall as the control so its middle-left text lines up
                // with it.
                label.Size = new Size(label.PreferredWidth, Math.Max(label.Height, control.Height));
                panel.Controls.Add(label);
                // Every handler reads the member from Tag, so this links the control to what it
                // edits.
                control.Tag = tag;
                panel.Controls.Add(control);
            }
            panel.AutoSize = true;
            Controls.Add(panel);
            

            if (toolTipToUse != null) RecursiveTooltipSet(panel, "Editable value");

            return name;
        }

        /// <summary>
        /// Walks the enum values to the selected position and writes that value to all targets.
        /// </summary>
        void comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            object tag = ((Control)sender).Tag;
            Type enumType = GetType(tag);
            int index = 0;
            foreach (object obj in Enum.GetValues(enumType))
            {
                if (index == comboBox.SelectedIndex)
                {
                    SetValue(tag, obj, false);
                    break;
                }
                index++;
            }
        }
        /// <summary>
        /// Any tag that is not a PropertyInfo is cast to FieldInfo, so tags must be one or the
        /// other.
        /// </summary>
        static Type GetType(object tag)
        {
            Type type;
            PropertyInfo propertyInfo = tag as PropertyInfo;
            if (propertyInfo != null)
            {
                type = propertyInfo.PropertyType;
            }
            else
            {
                FieldInfo fieldInfo = (FieldInfo)tag;
                type = fieldInfo.FieldType;
            }
            return type;
        }

        /// <summary>
        /// Gathers this member's value from each target, in target order, and edits all of them at
        /// once in a modal ObjectEditorForm. Change events from the nested form are passed on as
        /// this editor's own.
        /// </summary>
        void editObjectButton_Click(object sender, EventArgs e)
        {
            List<object> subTargets = new List<object>();
            foreach (object target in targets)
            {
                object subTarget = GetValue(((Control)sender).Tag, target);
                subTargets.Add(subTarget);
            }

            MemberInfo memberInfo = (MemberInfo)((Button)sender).Tag;

            string objectName = CollectionEditor.NiceString(memberInfo.Name);

            ObjectEditorForm objectEditorForm = new ObjectEditorForm(subTargets.ToArray(), objectName);
            objectEditorForm.TargetContentsChanged += new EventHandler(objectEditorForm_TargetContentsChanged);
            objectEditorForm.ShowDialog();
            objectEditorForm.Dispose();
            // A struct member was edited as a boxed copy, so each copy is written back to its
            // target. An object member reads back as itself, which SetValue skips.
            for (int index = 0; index != targets.Length; index++)
                SetValue(targets[index], memberInfo, subTargets[index], false);
        }
        void objectEditorForm_TargetContentsChanged(object sender, EventArgs e)
        {
            if (targetContentsChanged != null)
                targetContentsChanged(this, EventArgs.Empty);
        }

        void colorButton_Click(object sender, EventArgs e)
        {
            object tag = ((Control)sender).Tag;
            // Only the first value is used when the targets agree.
            Color currentColor = (Color)GetValueArray(tag, targets);
            ColorDialog colorDialog = new ColorDialog();
            colorDialog.FullOpen = true;
            colorDialog.Color = currentColor;
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                // With regenerateDisplay true, SetValue leaves the snapshot as it was, so the next
                // Populate finds a difference and rebuilds the row with the new colour and name.
                SetValue(tag, colorDialog.Color, true);
            }
            colorDialog.Dispose();
        }

        /// <summary>
        /// Reads one member from one target, through PropertyInfo when the tag is one, otherwise
        /// through FieldInfo.
        /// </summary>
        static object GetValue(object tag, object target)
        {
            object data;
            PropertyInfo propertyInfo = tag as PropertyInfo;
            if (propertyInfo != null)
            {
                data = propertyInfo.GetValue(target, null);
            }
            else
            {
                FieldInfo fieldInfo = (FieldInfo)tag;
                data = fieldInfo.GetValue(target);
            }
            return data;
        }

        /// <summary>
        /// Returns the first target's value, or null as soon as another target's value differs by
        /// object.Equals. Example: widths 10, 10, 12 give null; 10, 10, 10 give 10.
        /// </summary>
        static object GetValueArray(object tag, object[] targets)
        {
            object data = GetValue(tag, targets[0]);
            for (int index = 1; index != targets.Length; index++)
            {
                object subdata = GetValue(tag, targets[index]);
                if (!object.Equals(data, subdata))
                {
                    data = null;
                    break;
                }
            }
            return data;
        }

        /// <summary>
        /// Static parameterless methods returning Color are the named-colour getters such as
        /// get_Red. Among those with the same alpha, the one with the smallest largest per-channel
        /// gap wins. Example: (250,0,5) against Red (255,0,0) gives 5. On a tie the first one found
        /// is kept. A colour whose alpha no named colour has keeps its ARGB name, such as 80ff0000.
        /// </summary>
        public static string ColorToName(Color color)
        {
            // Starting at the largest int lets the first candidate with a matching alpha win.
            int minDiff = Int32.MaxValue;
            MethodInfo closestMethodInfo = null;
            foreach (MethodInfo methodInfo in typeof(Color).GetMethods())
            {
                if (methodInfo.ReturnType == typeof(Color) &&
                    (methodInfo.Attributes & MethodAttributes.Static) != 0 &&
                    methodInfo.GetParameters().Length == 0)
                {
                    Color c = (Color)methodInfo.Invoke(null, null);

                    // Colours with a different alpha are never compared by channel.
                    if (c.A == color.A)
                    {
                        int diff = Math.Max(Math.Max(Math.Abs(c.R - color.R), Math.Abs(c.G - color.G)), Math.Abs(c.B - color.B));
                        if (minDiff > diff)
                        {
                            minDiff = diff;
                            closestMethodInfo = methodInfo;
                        }
                    }
                }
            }

            // No named colour shares the alpha, so the colour's own name is used.
            if (closestMethodInfo == null)
                return color.Name;
            // The getter name minus its get_ prefix, passed through NiceString.
            return CollectionEditor.NiceString(System.Text.RegularExpressions.Regex.Replace(closestMethodInfo.Name, "^get_", ""));
        }

        /// <summary>
        /// Raised after each rebuild, after each edit that reads back as written, and for changes
        /// in nested editors.
        /// </summary>
        EventHandler targetContentsChanged;
        public event EventHandler TargetContentsChanged
        {
            add { targetContentsChanged += value; }
            remove { targetContentsChanged -= value; }
        }
        /// <summary>
        /// Children are visited before the control itself, so every nested control gets the same
        /// text.
        /// </summary>
        void RecursiveTooltipSet(Control control, string text)
        {
            foreach (Control child in control.Controls)
            {
                RecursiveTooltipSet(child, text);
            }
            toolTipToUse.SetToolTip(control, text);
        }

        void checkBox_CheckedChanged(object sender, EventArgs e)
        {
            SetValue(((Control)sender).Tag, ((CheckBox)sender).Checked, false);
        }
        void numericUpDown_Leave_float(object sender, EventArgs e)
        {
            // Leave fires when a focused box is removed, so writes are skipped while the counter
            // is up.
            if (internalCall == 0)
                SetValue(((Control)sender).Tag, (float)((NumericUpDown)sender).Value, false);
        }
        void numericUpDown_Leave_double(object sender, EventArgs e)
        {
            if (internalCall == 0)
                SetValue(((Control)sender).Tag, (double)((NumericUpDown)sender).Value, false);
        }
        void numericUpDown_Leave_int(object sender, EventArgs e)
        {
            if (internalCall == 0)
                SetValue(((Control)sender).Tag, (int)((NumericUpDown)sender).Value, false);
        }
        void picker_Leave(object sender, EventArgs e)
        {
            if (internalCall == 0)
                SetValue(((Control)sender).Tag, ((DateTimePicker)sender).Value, false);
        }
        // A text box writes only text the user changed, so leaving the empty box shown for targets
        // that differ keeps their own values.
        void textBox_Leave(object sender, EventArgs e)
        {
            // Modified is false until the user types, so a box that was only focused writes
            // nothing.
            if (internalCall == 0 && ((TextBox)sender).Modified)
                SetValue(((Control)sender).Tag, ((TextBox)sender).Text, false);
        }
        void expandableTextBox_Leave(object sender, EventArgs e)
        {
            if (internalCall == 0 && ((MiscControls.ExpandableTextBox)sender).Modified)
                SetValue(((Control)sender).Tag, ((MiscControls.ExpandableTextBox)sender).Text, false);
        }
        /// <summary>
        /// For rows whose value was unknown. Example: an int member whose targets differ; typing
        /// "42" is parsed by Int32.Parse and 42 is written to every target. Types with no public
        /// static Parse(string) receive the text itself.
        /// </summary>
        void nulltextBox_Leave(object sender, EventArgs e)
        {
            if (internalCall == 0 && ((TextBox)sender).Modified)
            {
                object tag = ((Control)sender).Tag;
                object NewValue = ((TextBox)sender).Text;
                // If the text can be parsed then translate it to the correct type
                Type[] parameterTypes = new Type[] { typeof(string) };
                // The lookup asks for a method taking exactly one string.
                MethodInfo miFromString = GetType(tag).GetMethod("Parse", parameterTypes);
                if (miFromString != null)
                {
                    object[] parms = new object[] { NewValue };
                    try
                    {
                        NewValue = miFromString.Invoke(null, parms);
                    }
                    catch (TargetInvocationException tie)
                    {
                        // Text that does not parse is reported, as a failed set is, and written
                        // nowhere.
                        MessageBox.Show(tie.InnerException.Message);
                        return;
                    }
                }
                SetValue(tag, NewValue, false);
            }
        }

        /// <summary>
        /// Writes to each target in turn. A throwing property setter is reported for that target
        /// and the loop goes on with the next one.
        /// </summary>
        void SetValue(object tag, object value, bool regenerateDisplay)
        {
            foreach (object target in targets)
            {
                SetValue(target, tag, value, regenerateDisplay);
            }
        }

        /// <summary>
        /// Writes one member of one target, skipping values that already match, so an unchanged
        /// edit records nothing and raises no event.
        /// </summary>
        void SetValue(object target, object tag, object value, bool regenerateDisplay)
        {
            object checkValue = GetValue(tag, target);
            if (checkValue == null ? value == null : checkValue.Equals(value))
                return;

            // Only the first values seen for each member are kept, one for each target, so Cancel
            // restores every target's own state before any edit.
            if (!originals.ContainsKey(tag))
            {
                // The values are read from all targets before the first write, so each entry holds
                // what the targets had before any edit.
                originals.Add(tag, Array.ConvertAll(targets, item => GetValue(tag, item)));
            }

            PropertyInfo propertyInfo = tag as PropertyInfo;
            if (propertyInfo != null)
            {
                try
                {
                    try
                    {
                        propertyInfo.SetValue(target, value, null);
                    }
                    catch (TargetInvocationException tie)
                    {
                        // Rethrowing the inner exception shows the setter's own message instead of
                        // the reflection wrapper's.
                        throw tie.InnerException;
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message);

                    // Rebuilds from the snapshot, which still holds the previous value, so the
                    // control returns to it.
                    BuildDisplay();

                    return;
                }

            }
            else
            {
                FieldInfo fieldInfo = (FieldInfo)tag;
                fieldInfo.SetValue(target, value);
            }
            // A setter may store something other than what was given; in that case the snapshot is
            // left alone and the next Populate rebuilds with what was stored.
            if (!regenerateDisplay && object.Equals(GetValue(tag, target), value))
            {
                // something changed in an editor - let the outside world know
                if (targetContentsChanged != null)
                    targetContentsChanged(this, EventArgs.Empty);

                // Updating the snapshot for this member keeps the next Populate from seeing a
                // difference and rebuilding rows the user is working in.
                foreach (ControlAndData cd in populatedControlsAndData)
                {
                    if (cd.tag == tag)
                    {
                        cd.data = value;
                    }
                }
            }


        }        

        /// <summary>
        /// Writes every recorded original back to its own target, then refreshes the display.
        /// </summary>
        internal void Cancel()
        {
            // Each member is restored to the values recorded for it, by target index, and Populate
            // runs after each one to show the result.
            foreach (KeyValuePair<object, object[]> kvp in originals)
            {
                for (int index = 0; index != targets.Length; index++)
                    SetValue(targets[index], kvp.Key, kvp.Value[index], false);
                Populate();
            }
        }
        /// <summary>
        /// Keyed by member info; each array lists the member's values in the same order as targets.
        /// </summary>
        Dictionary<object, object[]> originals = new Dictionary<object, object[]>();

        
        /// <summary>
        /// Populate rebuilds only when a value, or the member list, differs from what is shown.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // for syncronisation of properties that are changed independently outside of this window
            Populate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                // The container owns the timer, so disposing it also disposes the timer.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The timer is created in the container so Dispose reaches it; AutoScroll lets long member
        /// lists scroll.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            timer1 = new System.Windows.Forms.Timer(components);
            this.SuspendLayout();
            timer1.Tick += new EventHandler(timer1_Tick);
            this.AutoScroll = true;
            this.ResumeLayout(false);
        }
    }
}
