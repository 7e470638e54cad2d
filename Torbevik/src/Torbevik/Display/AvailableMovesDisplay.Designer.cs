namespace Torbevik.Display
{
    partial class AvailableMovesDisplay
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.moveList = new SearchableControls.SearchableListView();
            this.moveColumn = new System.Windows.Forms.ColumnHeader();
            this.equityColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.iterationsColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.playerScoreChangeColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.opponentScoreChangeColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.simulateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stopSimulatingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lockFontSizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.autoAddValidToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addvalidToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeSuggestionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addcurrentPlayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.simulateBackgroundWorker = new MiscControls.QueuedBackgroundWorker();
            this.availableMovesBackgroundWorker = new MiscControls.QueuedBackgroundWorker();
            this.simulateButton = new System.Windows.Forms.Button();
            this.addCurrentPlayButton = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // moveList
            // 
            this.moveList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.moveList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.moveColumn,
            this.equityColumnHeader,
            this.iterationsColumnHeader,
            this.playerScoreChangeColumnHeader,
            this.opponentScoreChangeColumnHeader});
            this.moveList.Location = new System.Drawing.Point(0, 0);
            this.moveList.Name = "moveList";
            this.moveList.Size = new System.Drawing.Size(326, 293);
            this.moveList.TabIndex = 0;
            this.moveList.UseCompatibleStateImageBehavior = false;
            this.moveList.View = System.Windows.Forms.View.Details;
            this.moveList.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
            this.moveList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.moveList_ColumnClick);
            // 
            // moveColumn
            // 
            this.moveColumn.Text = "Move";
            // 
            // equityColumnHeader
            // 
            this.equityColumnHeader.Text = "Equity";
            // 
            // iterationsColumnHeader
            // 
            this.iterationsColumnHeader.Text = "Iterations";
            // 
            // playerScoreChangeColumnHeader
            // 
            this.playerScoreChangeColumnHeader.Text = "Player Score Change";
            // 
            // opponentScoreChangeColumnHeader
            // 
            this.opponentScoreChangeColumnHeader.Text = "Opponent Score Change";
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.simulateToolStripMenuItem,
            this.stopSimulatingToolStripMenuItem,
            this.lockFontSizeToolStripMenuItem,
            this.autoAddValidToolStripMenuItem,
            this.addvalidToolStripMenuItem,
            this.removeSuggestionsToolStripMenuItem,
            this.addcurrentPlayToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(190, 158);
            // 
            // simulateToolStripMenuItem
            // 
            this.simulateToolStripMenuItem.Name = "simulateToolStripMenuItem";
            this.simulateToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.simulateToolStripMenuItem.Text = "Simulate";
            this.simulateToolStripMenuItem.Click += new System.EventHandler(this.simulateToolStripMenuItem_Click);
            // 
            // stopSimulatingToolStripMenuItem
            // 
            this.stopSimulatingToolStripMenuItem.Name = "stopSimulatingToolStripMenuItem";
            this.stopSimulatingToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.stopSimulatingToolStripMenuItem.Text = "&Stop Simulating";
            this.stopSimulatingToolStripMenuItem.Click += new System.EventHandler(this.stopSimulatingToolStripMenuItem_Click);
            // 
            // lockFontSizeToolStripMenuItem
            // 
            this.lockFontSizeToolStripMenuItem.Name = "lockFontSizeToolStripMenuItem";
            this.lockFontSizeToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.lockFontSizeToolStripMenuItem.Text = "&Lock Font Size";
            this.lockFontSizeToolStripMenuItem.Click += new System.EventHandler(this.lockFontSizeToolStripMenuItem_Click);
            // 
            // autoAddValidToolStripMenuItem
            // 
            this.autoAddValidToolStripMenuItem.Name = "autoAddValidToolStripMenuItem";
            this.autoAddValidToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.autoAddValidToolStripMenuItem.Text = "&Auto add suggestions";
            this.autoAddValidToolStripMenuItem.Click += new System.EventHandler(this.autoAddValidToolStripMenuItem_Click);
            // 
            // addvalidToolStripMenuItem
            // 
            this.addvalidToolStripMenuItem.Name = "addvalidToolStripMenuItem";
            this.addvalidToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.addvalidToolStripMenuItem.Text = "Add &suggestions";
            this.addvalidToolStripMenuItem.Click += new System.EventHandler(this.addvalidToolStripMenuItem_Click);
            // 
            // removeSuggestionsToolStripMenuItem
            // 
            this.removeSuggestionsToolStripMenuItem.Name = "removeSuggestionsToolStripMenuItem";
            this.removeSuggestionsToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.removeSuggestionsToolStripMenuItem.Text = "&Remove suggestions";
            this.removeSuggestionsToolStripMenuItem.Click += new System.EventHandler(this.removeSuggestionsToolStripMenuItem_Click);
            // 
            // addcurrentPlayToolStripMenuItem
            // 
            this.addcurrentPlayToolStripMenuItem.Name = "addcurrentPlayToolStripMenuItem";
            this.addcurrentPlayToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.addcurrentPlayToolStripMenuItem.Text = "Add &current play";
            this.addcurrentPlayToolStripMenuItem.Click += new System.EventHandler(this.addcurrentPlayToolStripMenuItem_Click);
            // 
            // simulateBackgroundWorker
            // 
            this.simulateBackgroundWorker.WorkerSupportsCancellation = true;
            this.simulateBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.simulateBackgroundWorker_DoWork);
            // 
            // availableMovesBackgroundWorker
            // 
            this.availableMovesBackgroundWorker.WorkerSupportsCancellation = true;
            this.availableMovesBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.availableMovesBackgroundWorker_DoWork);
            this.availableMovesBackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.availableMovesBackgroundWorker_RunWorkerCompleted);
            // 
            // simulateButton
            // 
            this.simulateButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.simulateButton.Location = new System.Drawing.Point(134, 299);
            this.simulateButton.Name = "simulateButton";
            this.simulateButton.Size = new System.Drawing.Size(77, 23);
            this.simulateButton.TabIndex = 1;
            this.simulateButton.Text = "Simulate";
            this.simulateButton.UseVisualStyleBackColor = true;
            this.simulateButton.Click += new System.EventHandler(this.simulateToolStripMenuItem_Click);
            // 
            // addCurrentPlayButton
            // 
            this.addCurrentPlayButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.addCurrentPlayButton.Location = new System.Drawing.Point(3, 299);
            this.addCurrentPlayButton.Name = "addCurrentPlayButton";
            this.addCurrentPlayButton.Size = new System.Drawing.Size(125, 23);
            this.addCurrentPlayButton.TabIndex = 2;
            this.addCurrentPlayButton.Text = "Add Current Play";
            this.addCurrentPlayButton.UseVisualStyleBackColor = true;
            this.addCurrentPlayButton.Click += new System.EventHandler(this.addcurrentPlayToolStripMenuItem_Click);
            // 
            // button3
            // 
            this.button3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button3.Location = new System.Drawing.Point(217, 299);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(109, 23);
            this.button3.TabIndex = 3;
            this.button3.Text = "Add All Plays";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.addvalidToolStripMenuItem_Click);
            // 
            // AvailableMovesDisplay
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.addCurrentPlayButton);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.moveList);
            this.Controls.Add(this.simulateButton);
            this.Font = new System.Drawing.Font("Arial", 13.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Name = "AvailableMovesDisplay";
            this.Size = new System.Drawing.Size(333, 330);
            this.Resize += new System.EventHandler(this.AvailableMovesDisplay_Resize);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private SearchableControls.SearchableListView moveList;
        private System.Windows.Forms.ColumnHeader moveColumn;
        private System.Windows.Forms.ColumnHeader equityColumnHeader;
        private System.Windows.Forms.ColumnHeader iterationsColumnHeader;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem simulateToolStripMenuItem;
        private MiscControls.QueuedBackgroundWorker simulateBackgroundWorker;
        private System.Windows.Forms.ToolStripMenuItem stopSimulatingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem lockFontSizeToolStripMenuItem;
        private System.Windows.Forms.ColumnHeader playerScoreChangeColumnHeader;
        private System.Windows.Forms.ColumnHeader opponentScoreChangeColumnHeader;
        private MiscControls.QueuedBackgroundWorker availableMovesBackgroundWorker;
        private System.Windows.Forms.ToolStripMenuItem autoAddValidToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addvalidToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeSuggestionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addcurrentPlayToolStripMenuItem;
        private System.Windows.Forms.Button simulateButton;
        private System.Windows.Forms.Button addCurrentPlayButton;
        private System.Windows.Forms.Button button3;
    }
}
