using System;
using System.Drawing;
using System.Windows.Forms;

namespace ObjectEditors
{
    /// <summary>
    /// Dialog hosting an ObjectEditor. The target is edited in place as the user goes; OK keeps
    /// the edits, Cancel (or closing the window) writes the original values back.
    /// </summary>
    public class ObjectEditorForm : Form
    {
        ObjectEditor objectEditor;
        FlowLayoutPanel buttonPanel;
        Button okButton;
        Button cancelButton;

        /// <summary>
        /// An object[] target edits all its elements at once; any other target is edited alone.
        /// </summary>
        public ObjectEditorForm(object target, string title)
        {
            InitializeComponent();
            Text = title;
            objectEditor.TargetContentsChanged += new EventHandler(objectEditor_TargetContentsChanged);
            object[] targets = target as object[];
            if (targets != null)
                objectEditor.Targets = targets;
            else
                objectEditor.Target = target;
        }

        EventHandler targetContentsChanged;
        /// <summary>
        /// Fired whenever the hosted editor changes the target, including a Cancel that puts the
        /// original values back.
        /// </summary>
        public event EventHandler TargetContentsChanged
        {
            add { targetContentsChanged += value; }
            remove { targetContentsChanged -= value; }
        }

        void objectEditor_TargetContentsChanged(object sender, EventArgs e)
        {
            if (targetContentsChanged != null)
                targetContentsChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Text and number boxes write their value when they lose focus, which closing (by Enter,
        /// Escape or the window) does not cause, so the focus is moved off them first.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            cancelButton.Focus();
            base.OnFormClosing(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (DialogResult != DialogResult.OK)
                objectEditor.Cancel();
            // Stops the editor's refresh timer, which would otherwise keep running for the
            // hidden form.
            objectEditor.Dispose();
            base.OnFormClosed(e);
        }

        private void InitializeComponent()
        {
            objectEditor = new ObjectEditor();
            buttonPanel = new FlowLayoutPanel();
            okButton = new Button();
            cancelButton = new Button();
            this.SuspendLayout();
            objectEditor.Dock = DockStyle.Fill;
            okButton.Text = "OK";
            okButton.DialogResult = DialogResult.OK;
            cancelButton.Text = "Cancel";
            cancelButton.DialogResult = DialogResult.Cancel;
            buttonPanel.Dock = DockStyle.Bottom;
            buttonPanel.AutoSize = true;
            buttonPanel.FlowDirection = FlowDirection.RightToLeft;
            buttonPanel.Controls.Add(cancelButton);
            buttonPanel.Controls.Add(okButton);
            this.ClientSize = new Size(384, 320);
            this.Controls.Add(objectEditor);
            this.Controls.Add(buttonPanel);
            this.AcceptButton = okButton;
            this.CancelButton = cancelButton;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }
    }
}
