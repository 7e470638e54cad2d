// Stand-in for the outside FormSaver library: a component that keeps a window's place and size
// between runs, in a small text file named after the form in the working directory.
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace FormSaver
{
    public class FormSaver : Component
    {
        private Form form;
        private Size designedSize;

        public FormSaver(IContainer container)
        {
            container.Add(this);
        }

        /// <summary>
        /// The form to keep. Its place and size are restored when it loads and written when it
        /// closes.
        /// </summary>
        public Form Form
        {
            get { return form; }
            set
            {
                form = value;
                form.Load += delegate { Restore(); };
                form.FormClosed += delegate { Save(); };
            }
        }

        /// <summary>
        /// Brings the form back to the size it was designed with.
        /// </summary>
        public void Reset()
        {
            form.WindowState = FormWindowState.Normal;
            form.Size = designedSize;
        }

        // The name is read at load time, since the designer sets it after the Form property.
        private string FileName
        {
            get { return form.Name + ".position"; }
        }

        private void Restore()
        {
            designedSize = form.Size;
            if (!File.Exists(FileName))
                return;
            // One line: left, top, width and height.
            string[] parts = File.ReadAllText(FileName).Split(' ');
            form.StartPosition = FormStartPosition.Manual;
            form.Bounds = new Rectangle(int.Parse(parts[0]), int.Parse(parts[1]), int.Parse(parts[2]), int.Parse(parts[3]));
        }

        private void Save()
        {
            Rectangle bounds = form.WindowState == FormWindowState.Normal ? form.Bounds : form.RestoreBounds;
            File.WriteAllText(FileName, bounds.Left + " " + bounds.Top + " " + bounds.Width + " " + bounds.Height);
        }
    }
}
