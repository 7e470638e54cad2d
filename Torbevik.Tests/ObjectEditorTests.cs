using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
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
            public int Score { get; set; }
            public Point Place { get; set; }
        }

        /// <summary>
        /// A sample with an indexer, and a text method for its name cells that fails.
        /// </summary>
        public class Odd : Sample
        {
            public string this[int index] { get { return Name; } set { Name = value; } }
            public string NameString() { throw new InvalidOperationException("odd"); }
        }

        [Fact]
        public void EditWritesTheTargetAndCancelPutsTheOriginalBack()
        {
            Sample sample = new Sample();
            ObjectEditorForm form = new ObjectEditorForm(sample, "Sample");
            int changes = 0;
            form.TargetContentsChanged += delegate { changes++; };
            bool written = false, outside = false, shownAgain = false, placed = false;
            form.Shown += delegate
            {
                Find<CheckBox>(form).Single().Checked = true;
                written = sample.Flag && changes == 1;
                // A change from outside while the number box has focus is shown, not overwritten,
                // also when the editor is emptied and given the same target again.
                ObjectEditor editor = Find<ObjectEditor>(form).Single();
                Find<NumericUpDown>(form).Single().Select();
                sample.Score = 5;
                editor.Target = sample;
                outside = sample.Score == 5;
                Find<NumericUpDown>(form).Single().Select();
                editor.Target = null;
                editor.Target = sample;
                shownAgain = Find<NumericUpDown>(form).Any(box => box.Value == 5);
                // The point is edited in a window of its own, and written back.
                Answer(dialog =>
                {
                    NumericUpDown x = Find<NumericUpDown>(dialog).First();
                    x.Select();
                    x.Value = 3;
                    dialog.DialogResult = DialogResult.OK;
                });
                Find<Button>(form).Single(button => button.Text == "Edit").PerformClick();
                placed = sample.Place.X == 3;
                Find<Button>(form).Single(button => button.Text == "Cancel").PerformClick();
            };

            Assert.Equal(DialogResult.Cancel, form.ShowDialog());
            Assert.True(written && outside && shownAgain && placed);
            Assert.False(sample.Flag);
            Assert.Equal(Point.Empty, sample.Place);

            // Several targets, the first with no name: members that differ show empty boxes. One
            // left untouched writes nothing, text that is no value is refused with a message, and
            // Cancel gives each target its own value back.
            Sample[] samples = { new Sample(), new Sample { Name = "b", Flag = true } };
            ObjectEditorForm several = new ObjectEditorForm(samples, "Samples");
            bool kept = false, set = false;
            several.Shown += delegate
            {
                Func<string, TextBox> box = member => Find<TextBox>(several).Single(b => typeof(Sample).GetProperty(member).Equals(b.Tag));
                box("Name").Select();
                box("Flag").Select();
                box("Flag").Text = "x";
                box("Flag").Modified = true;
                Answer(DialogResult.OK);
                box("Name").Select();
                kept = samples[1].Name == "b" && samples[1].Flag;
                box("Flag").Text = "True";
                box("Flag").Modified = true;
                box("Flag").Select();
                box("Name").Select();
                set = samples[0].Flag;
                Find<Button>(several).Single(button => button.Text == "Cancel").PerformClick();
            };
            Assert.Equal(DialogResult.Cancel, several.ShowDialog());
            Assert.True(kept && set);
            Assert.Equal(new[] { false, true }, samples.Select(item => item.Flag));
            Assert.Equal(new[] { null, "b" }, samples.Select(item => item.Name));

            // An indexer is no member to edit.
            using (ObjectEditorForm odd = new ObjectEditorForm(new Odd(), "Odd"))
                Assert.Equal(4, Find<Label>(odd).Count());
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

            // A list of no generic type has rows of its first row's type, shown without the
            // indexer; a cell whose text method fails shows the error.
            editor.Target = new ArrayList { new Odd() };
            Assert.Equal(new[] { "Error: odd" }, Rows(editor));
            Assert.DoesNotContain("Item", editor.Columns.Cast<ColumnHeader>().Select(column => column.Text));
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
            Answer(dialog => dialog.DialogResult = result);
        }

        /// <summary>
        /// Hands the next modal dialog to answer once it shows.
        /// </summary>
        static void Answer(Action<Form> answer)
        {
            Form before = Application.OpenForms[Application.OpenForms.Count - 1];
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Tick += delegate
            {
                Form dialog = Application.OpenForms[Application.OpenForms.Count - 1];
                if (dialog != before && dialog.Modal)
                {
                    timer.Dispose();
                    answer(dialog);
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
