using System.Windows.Forms;

namespace Torbevik.Display
{
    /// <summary>
    /// Advice panel of the duplicate game: after each event it tells the user what to do next.
    /// </summary>
    public class HowToPlayControl : GameControl
    {
        private Label advice;
        private AdviceEvent lastEvent;

        public HowToPlayControl()
        {
            // The right end is left to the bag summary, which the main window places over it.
            Padding = new Padding(4, 0, 110, 0);
            advice = new Label();
            advice.Dock = DockStyle.Fill;
            advice.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            Controls.Add(advice);
            SetEvent(AdviceEvent.NewDuplicateGameStarted);
        }

        public void SetEvent(AdviceEvent adviceEvent)
        {
            // Show Best submits any play left on the board, and its own advice stands.
            if (adviceEvent == AdviceEvent.SubmitPressed && lastEvent == AdviceEvent.ShowBestPressed)
            {
                return;
            }
            lastEvent = adviceEvent;
            switch (adviceEvent)
            {
                case AdviceEvent.NewDuplicateGameStarted:
                    advice.Text = "Find the highest scoring play for your rack. Drag tiles onto the board, or click a square and type the word.";
                    break;
                case AdviceEvent.TileDropped:
                    advice.Text = "Place the rest of your word. Right-click a tile on the board to take it back.";
                    break;
                case AdviceEvent.PlayableMoveRegistered:
                    advice.Text = "That play fits the board. Press Submit Play (or Enter) to score it.";
                    break;
                case AdviceEvent.SubmitPressed:
                    advice.Text = "Valid plays are listed with their scores. Look for a better one, use Hint for the top score, or press Show Best.";
                    break;
                case AdviceEvent.ListClicked:
                    advice.Text = "The board shows the play you clicked. Click other plays to compare them.";
                    break;
                case AdviceEvent.ShowBestPressed:
                    advice.Text = "The best plays are at the top of the list. Press Next Turn to play the best and draw new tiles.";
                    break;
                case AdviceEvent.NextPressed:
                    advice.Text = "The best play is on the board and your rack is refilled. Find the best play for the new rack.";
                    break;
            }
        }
    }
}
