using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ObjectEditors;
using Xunit;

namespace Torbevik.Tests
{
    public class ObjectEditorTests
    {
        public class Sample
        {
            public bool Flag { get; set; }
            public string Name { get; set; }
        }

        [Fact]
        public void EditWritesTheTargetAndCancelPutsTheOriginalBack()
        {
            Sample sample = new Sample();
            ObjectEditorForm form = new ObjectEditorForm(sample, "Sample");
            int changes = 0;
            form.TargetContentsChanged += delegate { changes++; };
            bool written = false;
            form.Shown += delegate
            {
                Find<CheckBox>(form).Single().Checked = true;
                written = sample.Flag && changes == 1;
                Find<Button>(form).Single(button => button.Text == "Cancel").PerformClick();
            };

            Assert.Equal(DialogResult.Cancel, form.ShowDialog());
            Assert.True(written);
            Assert.False(sample.Flag);
        }

        [Fact]
        public void CollectionEditorRowsFollowNewDeleteAndReorder()
        {
            List<Sample> list = new List<Sample> { new Sample { Name = "a" }, new Sample { Name = "b" } };
            Form host = new Form();
            CollectionEditor editor = new CollectionEditor();
            host.Controls.Add(editor);
            host.Show();
            editor.Target = list;
            Assert.Equal(new[] { "a", "b" }, Rows(editor));

            // New: the dialog over the new object is accepted.
            Answer(DialogResult.OK);
            editor.NewItem();
            Assert.Equal(3, list.Count);
            WaitFor(() => editor.Items.Count == 3 && editor.Items[2].Tag == list[2]);

            // Delete: "Really delete?" is answered Yes.
            editor.Items[0].Selected = true;
            Answer(DialogResult.Yes);
            editor.DeleteSelectedItems();
            Assert.Equal(new[] { "b", null }, list.Select(sample => sample.Name));

            list.Reverse();
            WaitFor(() => Rows(editor).SequenceEqual(new[] { "", "b" }));
            host.Dispose();
        }

        static IEnumerable<T> Find<T>(Control control) where T : Control
        {
            foreach (Control child in control.Controls)
            {
                if (child is T)
                    yield return (T)child;
                foreach (T found in Find<T>(child))
                    yield return found;
            }
        }

        static string[] Rows(ListView listView)
        {
            return listView.Items.Cast<ListViewItem>().Select(item => item.SubItems[1].Text).ToArray();
        }

        /// <summary>
        /// Closes the next modal dialog, as a click on its button would.
        /// </summary>
        static void Answer(DialogResult result)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Tick += delegate
            {
                Form dialog = Application.OpenForms[Application.OpenForms.Count - 1];
                if (dialog.Modal)
                {
                    timer.Dispose();
                    dialog.DialogResult = result;
                }
            };
            timer.Start();
        }

        /// <summary>
        /// The collection editor refreshes its rows on a timer, so messages are pumped until
        /// the rows show what is expected.
        /// </summary>
        static void WaitFor(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(5);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(condition());
        }
    }
}
