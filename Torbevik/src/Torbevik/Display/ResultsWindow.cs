using System;
using System.Windows.Forms;

namespace Torbevik.Display
{
    /// <summary>
    /// Lists every result kept in Results.Filename. A result passed in is first added to that file,
    /// so null only shows the history.
    /// </summary>
    public class ResultsWindow : Form
    {
        public ResultsWindow(Result result)
        {
            Results results = (Results)Program.LoadSaved(Results.Filename(), "Could not read past results") ?? new Results();
            if (result != null)
            {
                results.ResultsList.Add(result);
                results.Save(Results.Filename());
            }

            Text = "Results";
            ClientSize = new System.Drawing.Size(560, 300);
            StartPosition = FormStartPosition.CenterScreen;
            ListView resultsList = new ListView();
            resultsList.Dock = DockStyle.Fill;
            resultsList.View = View.Details;
            resultsList.FullRowSelect = true;
            resultsList.Columns.Add("When", 130);
            resultsList.Columns.Add("Game", 330);
            resultsList.Columns.Add("Score", 80);
            foreach (Result past in results.ResultsList)
            {
                ListViewItem item = new ListViewItem(past.GameSession.TimeAndDateStarted.ToString("g"));
                item.SubItems.Add(past.GameSession.Summary());
                item.SubItems.Add(past.ScoreString);
                resultsList.Items.Add(item);
            }
            Controls.Add(resultsList);

            Button close = new Button();
            close.Text = "Close";
            close.DialogResult = DialogResult.Cancel;
            close.Dock = DockStyle.Bottom;
            Controls.Add(close);
            CancelButton = close;
        }
    }
}
