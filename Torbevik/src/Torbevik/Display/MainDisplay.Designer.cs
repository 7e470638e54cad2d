namespace Torbevik.Display
{
    partial class MainDisplay
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainDisplay));
            this.shuffleButton1 = new System.Windows.Forms.Button();
            this.sortButton1 = new System.Windows.Forms.Button();
            this.shuffleButton2 = new System.Windows.Forms.Button();
            this.sortButton2 = new System.Windows.Forms.Button();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newGameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.duplicateChallengeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.recreateGameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.loadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.resetSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.windowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resultsHistoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetDefaultsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hepToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.adviceWindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.developmentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gifGrabberToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.boardScriptToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.formSaver1 = new FormSaver.FormSaver(this.components);
            this.tabControl = new MiscControls.BreakoutTabControl();
            this.vsHistoryPage = new System.Windows.Forms.TabPage();
            this.vsHistoryDisplay1 = new Torbevik.Display.VsHistoryDisplay();
            this.duplicatePage = new System.Windows.Forms.TabPage();
            this.duplicateDisplay1 = new Torbevik.Display.DuplicateDisplay();
            this.historyPage = new System.Windows.Forms.TabPage();
            this.moveListDisplay1 = new Torbevik.Display.HistoryDisplay();
            this.bagPage = new System.Windows.Forms.TabPage();
            this.bagDisplay1 = new Torbevik.Display.BagDisplay();
            this.randomDraw = new System.Windows.Forms.Button();
            this.unseenTilesPage = new System.Windows.Forms.TabPage();
            this.unseenTilesDisplay1 = new Torbevik.Display.UnseenTilesDisplay();
            this.validMovesPage = new System.Windows.Forms.TabPage();
            this.availableMovesDisplay1 = new Torbevik.Display.AvailableMovesDisplay();
            this.gameBrowseControlSet1 = new Torbevik.Display.GameBrowseControlSet();
            this.bagSummary = new Torbevik.Display.BagSummary();
            this.currentMoveDisplay1 = new Torbevik.Display.CurrentMoveDisplay();
            this.exchangeDisplay1 = new Torbevik.Display.ExchangeDisplay();
            this.rackDisplay2 = new Torbevik.Display.RackDisplay();
            this.howToPlayControl1 = new Torbevik.Display.HowToPlayControl();
            this.boardDisplay1 = new Torbevik.Display.BoardDisplay();
            this.rackDisplay1 = new Torbevik.Display.RackDisplay();
            this.aiThinkingBackgroundWorker = new System.ComponentModel.BackgroundWorker();

            this.menuStrip1.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.vsHistoryPage.SuspendLayout();
            this.duplicatePage.SuspendLayout();
            this.historyPage.SuspendLayout();
            this.bagPage.SuspendLayout();
            this.unseenTilesPage.SuspendLayout();
            this.validMovesPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // shuffleButton1
            // 
            this.shuffleButton1.BackColor = System.Drawing.SystemColors.Control;
            this.shuffleButton1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.shuffleButton1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.shuffleButton1.Location = new System.Drawing.Point(104, 27);
            this.shuffleButton1.Margin = new System.Windows.Forms.Padding(1);
            this.shuffleButton1.Name = "shuffleButton1";
            this.shuffleButton1.Size = new System.Drawing.Size(50, 19);
            this.shuffleButton1.TabIndex = 2;
            this.shuffleButton1.Text = "Shuffle";
            this.shuffleButton1.UseVisualStyleBackColor = false;
            this.shuffleButton1.Click += new System.EventHandler(this.shuffleButton1_Click);
            // 
            // sortButton1
            // 
            this.sortButton1.BackColor = System.Drawing.SystemColors.Control;
            this.sortButton1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.sortButton1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.sortButton1.Location = new System.Drawing.Point(156, 27);
            this.sortButton1.Margin = new System.Windows.Forms.Padding(1);
            this.sortButton1.Name = "sortButton1";
            this.sortButton1.Size = new System.Drawing.Size(35, 19);
            this.sortButton1.TabIndex = 3;
            this.sortButton1.Text = "Sort";
            this.sortButton1.UseVisualStyleBackColor = false;
            this.sortButton1.Click += new System.EventHandler(this.sortButton1_Click);
            // 
            // shuffleButton2
            // 
            this.shuffleButton2.BackColor = System.Drawing.SystemColors.Control;
            this.shuffleButton2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.shuffleButton2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.shuffleButton2.Location = new System.Drawing.Point(340, 27);
            this.shuffleButton2.Margin = new System.Windows.Forms.Padding(1);
            this.shuffleButton2.Name = "shuffleButton2";
            this.shuffleButton2.Size = new System.Drawing.Size(50, 19);
            this.shuffleButton2.TabIndex = 5;
            this.shuffleButton2.Text = "Shuffle";
            this.shuffleButton2.UseVisualStyleBackColor = false;
            this.shuffleButton2.Click += new System.EventHandler(this.shuffleButton2_Click);
            // 
            // sortButton2
            // 
            this.sortButton2.BackColor = System.Drawing.SystemColors.Control;
            this.sortButton2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.sortButton2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.sortButton2.Location = new System.Drawing.Point(390, 27);
            this.sortButton2.Margin = new System.Windows.Forms.Padding(1);
            this.sortButton2.Name = "sortButton2";
            this.sortButton2.Size = new System.Drawing.Size(35, 19);
            this.sortButton2.TabIndex = 6;
            this.sortButton2.Text = "Sort";
            this.sortButton2.UseVisualStyleBackColor = false;
            this.sortButton2.Click += new System.EventHandler(this.sortButton2_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Font = new System.Drawing.Font("Arial", 13.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.windowToolStripMenuItem,
            this.hepToolStripMenuItem,
            this.developmentToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Padding = new System.Windows.Forms.Padding(6, 1, 0, 1);
            this.menuStrip1.Size = new System.Drawing.Size(792, 24);
            this.menuStrip1.TabIndex = 13;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.MenuActivate += new System.EventHandler(this.menuStrip1_MenuActivate);
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newGameToolStripMenuItem,
            this.toolStripSeparator2,
            this.loadToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.toolStripSeparator1,
            this.resetSettingsToolStripMenuItem,
            this.settingsToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Font = new System.Drawing.Font("Arial", 13.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(43, 22);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // newGameToolStripMenuItem
            // 
            this.newGameToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.duplicateChallengeToolStripMenuItem,
            this.gameToolStripMenuItem,
            this.recreateGameToolStripMenuItem});
            this.newGameToolStripMenuItem.Name = "newGameToolStripMenuItem";
            this.newGameToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
            this.newGameToolStripMenuItem.Text = "&New Game";
            // 
            // duplicateChallengeToolStripMenuItem
            // 
            this.duplicateChallengeToolStripMenuItem.Font = new System.Drawing.Font("Arial", 13.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.duplicateChallengeToolStripMenuItem.Name = "duplicateChallengeToolStripMenuItem";
            this.duplicateChallengeToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.duplicateChallengeToolStripMenuItem.Text = "&Duplicate Challenge";
            this.duplicateChallengeToolStripMenuItem.Click += new System.EventHandler(this.duplicateChallengeToolStripMenuItem_Click);
            // 
            // gameToolStripMenuItem
            // 
            this.gameToolStripMenuItem.Font = new System.Drawing.Font("Arial", 13.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.gameToolStripMenuItem.Name = "gameToolStripMenuItem";
            this.gameToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.gameToolStripMenuItem.Text = "&Game vs Computer";
            this.gameToolStripMenuItem.Click += new System.EventHandler(this.gameToolStripMenuItem_Click);
            this.recreateGameToolStripMenuItem.Text = "&Recreate Game";
            this.recreateGameToolStripMenuItem.Click += new System.EventHandler(this.recreateGameToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(176, 6);
            // 
            // loadToolStripMenuItem
            // 
            this.loadToolStripMenuItem.Name = "loadToolStripMenuItem";
            this.loadToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
            this.loadToolStripMenuItem.Text = "&Open";
            this.loadToolStripMenuItem.Click += new System.EventHandler(this.loadToolStripMenuItem_Click);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
            this.saveToolStripMenuItem.Text = "&Save As";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(176, 6);
            // 
            // resetSettingsToolStripMenuItem
            // 
            this.resetSettingsToolStripMenuItem.Name = "resetSettingsToolStripMenuItem";
            this.resetSettingsToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
            this.resetSettingsToolStripMenuItem.Text = "&Reset Settings";
            this.resetSettingsToolStripMenuItem.Click += new System.EventHandler(this.resetSettingsToolStripMenuItem_Click);
            // 
            // settingsToolStripMenuItem
            // 
            this.settingsToolStripMenuItem.Font = new System.Drawing.Font("Arial", 13.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            this.settingsToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
            this.settingsToolStripMenuItem.Text = "&Settings";
            this.settingsToolStripMenuItem.Click += new System.EventHandler(this.settingsToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // windowToolStripMenuItem
            // 
            this.windowToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.resultsHistoryToolStripMenuItem,
            this.resetDefaultsToolStripMenuItem});
            this.windowToolStripMenuItem.Name = "windowToolStripMenuItem";
            this.windowToolStripMenuItem.Size = new System.Drawing.Size(69, 22);
            this.windowToolStripMenuItem.Text = "&Window";
            // 
            // resultsHistoryToolStripMenuItem
            // 
            this.resultsHistoryToolStripMenuItem.Name = "resultsHistoryToolStripMenuItem";
            this.resultsHistoryToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.resultsHistoryToolStripMenuItem.Text = "Results &History";
            this.resultsHistoryToolStripMenuItem.Click += new System.EventHandler(this.resultsHistoryToolStripMenuItem_Click);
            // 
            // resetDefaultsToolStripMenuItem
            // 
            this.resetDefaultsToolStripMenuItem.Name = "resetDefaultsToolStripMenuItem";
            this.resetDefaultsToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.resetDefaultsToolStripMenuItem.Text = "&Reset Size/Position";
            this.resetDefaultsToolStripMenuItem.Click += new System.EventHandler(this.resetDefaultsToolStripMenuItem_Click);
            // 
            // hepToolStripMenuItem
            // 
            this.hepToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.adviceWindowToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.hepToolStripMenuItem.Name = "hepToolStripMenuItem";
            this.hepToolStripMenuItem.Size = new System.Drawing.Size(48, 22);
            this.hepToolStripMenuItem.Text = "&Help";
            // 
            // adviceWindowToolStripMenuItem
            // 
            this.adviceWindowToolStripMenuItem.Name = "adviceWindowToolStripMenuItem";
            this.adviceWindowToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.adviceWindowToolStripMenuItem.Text = "Ad&vice Window";
            this.adviceWindowToolStripMenuItem.Click += new System.EventHandler(this.adviceWindowToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.aboutToolStripMenuItem.Text = "&About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // developmentToolStripMenuItem
            // 
            this.developmentToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.gifGrabberToolStripMenuItem,
            this.boardScriptToolStripMenuItem});
            this.developmentToolStripMenuItem.Name = "developmentToolStripMenuItem";
            this.developmentToolStripMenuItem.Size = new System.Drawing.Size(103, 22);
            this.developmentToolStripMenuItem.Text = "&Development";
            // 
            // gifGrabberToolStripMenuItem
            // 
            this.gifGrabberToolStripMenuItem.Name = "gifGrabberToolStripMenuItem";
            this.gifGrabberToolStripMenuItem.Size = new System.Drawing.Size(165, 22);
            this.gifGrabberToolStripMenuItem.Text = "&Gif Grabber";
            this.gifGrabberToolStripMenuItem.Click += new System.EventHandler(this.gifGrabberToolStripMenuItem_Click);
            // 
            // boardScriptToolStripMenuItem
            // 
            this.boardScriptToolStripMenuItem.Name = "boardScriptToolStripMenuItem";
            this.boardScriptToolStripMenuItem.Size = new System.Drawing.Size(165, 22);
            this.boardScriptToolStripMenuItem.Text = "&Board Script";
            this.boardScriptToolStripMenuItem.Click += new System.EventHandler(this.boardScriptToolStripMenuItem_Click);
            // 
            // formSaver1
            // 
            this.formSaver1.Form = this;
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.vsHistoryPage);
            this.tabControl.Controls.Add(this.duplicatePage);
            this.tabControl.Controls.Add(this.historyPage);
            this.tabControl.Controls.Add(this.bagPage);
            this.tabControl.Controls.Add(this.unseenTilesPage);
            this.tabControl.Controls.Add(this.validMovesPage);
            this.tabControl.Font = new System.Drawing.Font("Arial", 13.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tabControl.Location = new System.Drawing.Point(440, 92);
            this.tabControl.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.ShowToolTips = true;
            this.tabControl.Size = new System.Drawing.Size(341, 365);
            this.tabControl.TabIndex = 14;
            this.tabControl.TabIndexChanged += new System.EventHandler(this.tabControl_TabIndexChanged);
            this.tabControl.TabStatusChanged += new MiscControls.TabChangedEventHandler(this.tabControl_TabStatusChanged);
            this.tabControl.Tag = "";
            // 
            // vsHistoryPage
            // 
            this.vsHistoryPage.Controls.Add(this.vsHistoryDisplay1);
            this.vsHistoryPage.Location = new System.Drawing.Point(4, 25);
            this.vsHistoryPage.Name = "vsHistoryPage";
            this.vsHistoryPage.Size = new System.Drawing.Size(333, 336);
            this.vsHistoryPage.TabIndex = 5;
            this.vsHistoryPage.Text = "Game";
            this.vsHistoryPage.UseVisualStyleBackColor = true;
            // 
            // vsHistoryDisplay1
            // 
            this.vsHistoryDisplay1.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vsHistoryDisplay1.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.vsHistoryDisplay1.CanChangeSelection = true;
            this.vsHistoryDisplay1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.vsHistoryDisplay1.Location = new System.Drawing.Point(0, 0);
            this.vsHistoryDisplay1.Margin = new System.Windows.Forms.Padding(0);
            this.vsHistoryDisplay1.Name = "vsHistoryDisplay1";
            this.vsHistoryDisplay1.SelectedMove = -1;
            this.vsHistoryDisplay1.Size = new System.Drawing.Size(334, 336);
            this.vsHistoryDisplay1.TabIndex = 12;
            this.vsHistoryDisplay1.SelectedMoveChanged += new System.EventHandler(this.vsHistoryDisplay1_SelectedMoveChanged);
            // 
            // duplicatePage
            // 
            this.duplicatePage.Controls.Add(this.duplicateDisplay1);
            this.duplicatePage.Font = new System.Drawing.Font("Arial", 13.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.duplicatePage.Location = new System.Drawing.Point(4, 25);
            this.duplicatePage.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.duplicatePage.Name = "duplicatePage";
            this.duplicatePage.Padding = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.duplicatePage.Size = new System.Drawing.Size(333, 336);
            this.duplicatePage.TabIndex = 3;
            this.duplicatePage.Text = "Duplicate";
            this.duplicatePage.UseVisualStyleBackColor = true;
            // 
            // duplicateDisplay1
            // 
            this.duplicateDisplay1.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.duplicateDisplay1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.duplicateDisplay1.Font = new System.Drawing.Font("Arial", 13.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.duplicateDisplay1.Location = new System.Drawing.Point(2, 3);
            this.duplicateDisplay1.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.duplicateDisplay1.Name = "duplicateDisplay1";
            this.duplicateDisplay1.Size = new System.Drawing.Size(331, 333);
            this.duplicateDisplay1.TabIndex = 0;
            // 
            // historyPage
            // 
            this.historyPage.BackColor = System.Drawing.Color.Transparent;
            this.historyPage.Controls.Add(this.moveListDisplay1);
            this.historyPage.Font = new System.Drawing.Font("Arial", 13.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.historyPage.Location = new System.Drawing.Point(4, 25);
            this.historyPage.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.historyPage.Name = "historyPage";
            this.historyPage.Padding = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.historyPage.Size = new System.Drawing.Size(333, 336);
            this.historyPage.TabIndex = 1;
            this.historyPage.Text = "History";
            this.historyPage.UseVisualStyleBackColor = true;
            // 
            // moveListDisplay1
            // 
            this.moveListDisplay1.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.moveListDisplay1.Font = new System.Drawing.Font("Arial", 13.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.moveListDisplay1.Location = new System.Drawing.Point(0, 0);
            this.moveListDisplay1.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.moveListDisplay1.Name = "moveListDisplay1";
            this.moveListDisplay1.Size = new System.Drawing.Size(331, 336);
            this.moveListDisplay1.TabIndex = 11;
            // 
            // bagPage
            // 
            this.bagPage.Controls.Add(this.bagDisplay1);
            this.bagPage.Controls.Add(this.randomDraw);
            this.bagPage.Font = new System.Drawing.Font("Arial", 13.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.bagPage.Location = new System.Drawing.Point(4, 25);
            this.bagPage.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.bagPage.Name = "bagPage";
            this.bagPage.Padding = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.bagPage.Size = new System.Drawing.Size(333, 336);
            this.bagPage.TabIndex = 0;
            this.bagPage.Text = "Bag";
            this.bagPage.UseVisualStyleBackColor = true;
            // 
            // bagDisplay1
            // 
            this.bagDisplay1.Heading = "Tile bag (0)";
            this.bagDisplay1.Location = new System.Drawing.Point(0, 0);
            this.bagDisplay1.Margin = new System.Windows.Forms.Padding(16, 11, 16, 11);
            this.bagDisplay1.Name = "bagDisplay1";
            this.bagDisplay1.ReadOnly = false;
            this.bagDisplay1.Size = new System.Drawing.Size(661, 470);
            this.bagDisplay1.TabFocusedBackgroundColour = System.Drawing.Color.Blue;
            this.bagDisplay1.TabFocusedTextColour = System.Drawing.Color.White;
            this.bagDisplay1.TabIndex = 11;
            this.bagDisplay1.TabUnfocusedTextColour = System.Drawing.Color.White;
            this.randomDraw.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.randomDraw.Text = "Random draw";
            this.randomDraw.Click += new System.EventHandler(this.randomDraw_Click);
            // 
            // unseenTilesPage
            // 
            this.unseenTilesPage.Controls.Add(this.unseenTilesDisplay1);
            this.unseenTilesPage.Location = new System.Drawing.Point(4, 25);
            this.unseenTilesPage.Name = "unseenTilesPage";
            this.unseenTilesPage.Padding = new System.Windows.Forms.Padding(3);
            this.unseenTilesPage.Size = new System.Drawing.Size(333, 336);
            this.unseenTilesPage.TabIndex = 6;
            this.unseenTilesPage.Text = "Unseen";
            this.unseenTilesPage.UseVisualStyleBackColor = true;
            // 
            // unseenTilesDisplay1
            // 
            this.unseenTilesDisplay1.Heading = "Unseen tiles (0)";
            this.unseenTilesDisplay1.Location = new System.Drawing.Point(0, 0);
            this.unseenTilesDisplay1.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            this.unseenTilesDisplay1.Name = "unseenTilesDisplay1";
            this.unseenTilesDisplay1.ReadOnly = false;
            this.unseenTilesDisplay1.Size = new System.Drawing.Size(279, 252);
            this.unseenTilesDisplay1.TabFocusedBackgroundColour = System.Drawing.Color.Blue;
            this.unseenTilesDisplay1.TabFocusedTextColour = System.Drawing.Color.White;
            this.unseenTilesDisplay1.TabIndex = 0;
            this.unseenTilesDisplay1.TabUnfocusedTextColour = System.Drawing.Color.White;
            // 
            // validMovesPage
            // 
            this.validMovesPage.BackColor = System.Drawing.Color.Transparent;
            this.validMovesPage.Controls.Add(this.availableMovesDisplay1);
            this.validMovesPage.Font = new System.Drawing.Font("Arial", 13.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.validMovesPage.Location = new System.Drawing.Point(4, 25);
            this.validMovesPage.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.validMovesPage.Name = "validMovesPage";
            this.validMovesPage.Padding = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.validMovesPage.Size = new System.Drawing.Size(333, 336);
            this.validMovesPage.TabIndex = 2;
            this.validMovesPage.Text = "Valid Moves";
            this.validMovesPage.UseVisualStyleBackColor = true;
            // 
            // availableMovesDisplay1
            // 
            this.availableMovesDisplay1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.availableMovesDisplay1.Font = new System.Drawing.Font("Arial", 13.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.availableMovesDisplay1.Location = new System.Drawing.Point(2, 3);
            this.availableMovesDisplay1.Name = "availableMovesDisplay1";
            this.availableMovesDisplay1.Size = new System.Drawing.Size(329, 330);
            this.availableMovesDisplay1.TabIndex = 0;
            // 
            // gameBrowseControlSet1
            // 
            this.gameBrowseControlSet1.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.gameBrowseControlSet1.Location = new System.Drawing.Point(593, 0);
            this.gameBrowseControlSet1.Name = "gameBrowseControlSet1";
            this.gameBrowseControlSet1.Size = new System.Drawing.Size(199, 39);
            this.gameBrowseControlSet1.TabIndex = 18;
            this.gameBrowseControlSet1.MoveToEndPressed += new System.EventHandler(this.gameBrowseControlSet1_MoveToEndPressed);
            this.gameBrowseControlSet1.NextPressed += new System.EventHandler(this.gameBrowseControlSet1_NextPressed);
            this.gameBrowseControlSet1.MoveToStartPressed += new System.EventHandler(this.gameBrowseControlSet1_MoveToStartPressed);
            this.gameBrowseControlSet1.PreviousPressed += new System.EventHandler(this.gameBrowseControlSet1_PreviousPressed);
            // 
            // bagSummary
            // 
            this.bagSummary.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.bagSummary.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.bagSummary.Location = new System.Drawing.Point(674, 43);
            this.bagSummary.Margin = new System.Windows.Forms.Padding(4);
            this.bagSummary.Name = "bagSummary";
            this.bagSummary.Size = new System.Drawing.Size(107, 33);
            this.bagSummary.TabIndex = 16;
            // 
            // currentMoveDisplay1
            // 
            this.currentMoveDisplay1.Action = null;
            this.currentMoveDisplay1.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.currentMoveDisplay1.Font = new System.Drawing.Font("Arial", 13.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.currentMoveDisplay1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.currentMoveDisplay1.Location = new System.Drawing.Point(440, 460);
            this.currentMoveDisplay1.Margin = new System.Windows.Forms.Padding(0);
            this.currentMoveDisplay1.Name = "currentMoveDisplay1";
            this.currentMoveDisplay1.Size = new System.Drawing.Size(341, 69);
            this.currentMoveDisplay1.TabIndex = 12;
            // 
            // exchangeDisplay1
            // 
            this.exchangeDisplay1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.exchangeDisplay1.Font = new System.Drawing.Font("Arial", 13.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.exchangeDisplay1.Heading = "Tiles to exchange";
            this.exchangeDisplay1.Location = new System.Drawing.Point(466, 27);
            this.exchangeDisplay1.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.exchangeDisplay1.Name = "exchangeDisplay1";
            this.exchangeDisplay1.ReadOnly = false;
            this.exchangeDisplay1.Size = new System.Drawing.Size(183, 49);
            this.exchangeDisplay1.TabFocusedBackgroundColour = System.Drawing.Color.Blue;
            this.exchangeDisplay1.TabFocusedTextColour = System.Drawing.Color.White;
            this.exchangeDisplay1.TabIndex = 7;
            this.exchangeDisplay1.TabUnfocusedTextColour = System.Drawing.Color.White;
            this.exchangeDisplay1.TilesChanged += new System.EventHandler(this.GameTilesChanged);
            // 
            // rackDisplay2
            // 
            this.rackDisplay2.Disguised = false;
            this.rackDisplay2.Font = new System.Drawing.Font("Arial", 13.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.rackDisplay2.Heading = "Tile Rack";
            this.rackDisplay2.Location = new System.Drawing.Point(242, 29);
            this.rackDisplay2.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.rackDisplay2.Name = "rackDisplay2";
            this.rackDisplay2.PlayerNumber = 1;
            this.rackDisplay2.ReadOnly = false;
            this.rackDisplay2.Size = new System.Drawing.Size(183, 49);
            this.rackDisplay2.TabFocusedBackgroundColour = System.Drawing.Color.Blue;
            this.rackDisplay2.TabFocusedTextColour = System.Drawing.Color.White;
            this.rackDisplay2.TabIndex = 4;
            this.rackDisplay2.TabUnfocusedTextColour = System.Drawing.Color.White;
            this.rackDisplay2.TilesChanged += new System.EventHandler(this.GameTilesChanged);
            // 
            // howToPlayControl1
            // 
            this.howToPlayControl1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.howToPlayControl1.BackColor = System.Drawing.Color.Gainsboro;
            this.howToPlayControl1.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.howToPlayControl1.Location = new System.Drawing.Point(227, 12);
            this.howToPlayControl1.Name = "howToPlayControl1";
            this.howToPlayControl1.Size = new System.Drawing.Size(554, 72);
            this.howToPlayControl1.TabIndex = 15;
            // 
            // boardDisplay1
            // 
            this.boardDisplay1.Font = new System.Drawing.Font("Arial", 13.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.boardDisplay1.Heading = "Game board";
            this.boardDisplay1.Location = new System.Drawing.Point(8, 84);
            this.boardDisplay1.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.boardDisplay1.Name = "boardDisplay1";
            this.boardDisplay1.ReadOnly = false;
            this.boardDisplay1.Size = new System.Drawing.Size(417, 439);
            this.boardDisplay1.TabFocusedBackgroundColour = System.Drawing.Color.Blue;
            this.boardDisplay1.TabFocusedTextColour = System.Drawing.Color.White;
            this.boardDisplay1.TabIndex = 8;
            this.boardDisplay1.TabUnfocusedTextColour = System.Drawing.Color.White;
            // 
            // rackDisplay1
            // 
            this.rackDisplay1.Disguised = false;
            this.rackDisplay1.Heading = "Tile Rack";
            this.rackDisplay1.Location = new System.Drawing.Point(12, 29);
            this.rackDisplay1.Name = "rackDisplay1";
            this.rackDisplay1.PlayerNumber = 0;
            this.rackDisplay1.ReadOnly = false;
            this.rackDisplay1.Size = new System.Drawing.Size(183, 49);
            this.rackDisplay1.TabFocusedBackgroundColour = System.Drawing.Color.Blue;
            this.rackDisplay1.TabFocusedTextColour = System.Drawing.Color.White;
            this.rackDisplay1.TabIndex = 17;
            this.rackDisplay1.TabUnfocusedTextColour = System.Drawing.Color.White;
            this.rackDisplay1.TilesChanged += new System.EventHandler(this.GameTilesChanged);
            // 
            // aiThinkingBackgroundWorker
            // 
            this.aiThinkingBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.aiThinkingBackgroundWorker_DoWork);
            this.aiThinkingBackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.aiThinkingBackgroundWorker_RunWorkerCompleted);
            // 
            // MainDisplay
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.ClientSize = new System.Drawing.Size(792, 534);
            this.Controls.Add(this.gameBrowseControlSet1);
            this.Controls.Add(this.bagSummary);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.sortButton2);
            this.Controls.Add(this.shuffleButton2);
            this.Controls.Add(this.sortButton1);
            this.Controls.Add(this.shuffleButton1);
            this.Controls.Add(this.currentMoveDisplay1);
            this.Controls.Add(this.exchangeDisplay1);
            this.Controls.Add(this.rackDisplay2);
            this.Controls.Add(this.howToPlayControl1);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.boardDisplay1);
            this.Controls.Add(this.rackDisplay1);
            this.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.Icon = ((System.Drawing.Icon) (resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.MinimumSize = new System.Drawing.Size(384, 288);
            this.Name = "MainDisplay";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ExamineDisplay";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainDisplay_FormClosed);
            this.SizeChanged += new System.EventHandler(this.MainDisplay_SizeChanged);
            this.Shown += new System.EventHandler(this.MainDisplay_Shown);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.tabControl.ResumeLayout(false);
            this.vsHistoryPage.ResumeLayout(false);
            this.duplicatePage.ResumeLayout(false);
            this.historyPage.ResumeLayout(false);
            this.bagPage.ResumeLayout(false);
            this.unseenTilesPage.ResumeLayout(false);
            this.validMovesPage.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private RackDisplay rackDisplay2;
        private BoardDisplay boardDisplay1;
        private ExchangeDisplay exchangeDisplay1;
        private HistoryDisplay moveListDisplay1;
        private System.Windows.Forms.Button shuffleButton1;
        private System.Windows.Forms.Button sortButton1;
        private System.Windows.Forms.Button shuffleButton2;
        private System.Windows.Forms.Button sortButton2;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
        private MiscControls.BreakoutTabControl tabControl;
        private System.Windows.Forms.TabPage historyPage;
        private System.Windows.Forms.TabPage validMovesPage;
        private System.Windows.Forms.TabPage bagPage;
        private System.Windows.Forms.TabPage duplicatePage;
        private Display.DuplicateDisplay duplicateDisplay1;
        private CurrentMoveDisplay currentMoveDisplay1;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private HowToPlayControl howToPlayControl1;
        private System.Windows.Forms.ToolStripMenuItem hepToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem adviceWindowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loadToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.TabPage vsHistoryPage;
        private Display.VsHistoryDisplay vsHistoryDisplay1;
        private System.Windows.Forms.ToolStripMenuItem windowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem resultsHistoryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem resetDefaultsToolStripMenuItem;
        private System.Windows.Forms.TabPage unseenTilesPage;
        internal BagSummary bagSummary;
        private System.Windows.Forms.ToolStripMenuItem newGameToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem duplicateChallengeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem gameToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem recreateGameToolStripMenuItem;
        private System.Windows.Forms.Button randomDraw;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem developmentToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem gifGrabberToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem boardScriptToolStripMenuItem;
        private RackDisplay rackDisplay1;
        private FormSaver.FormSaver formSaver1;
        private System.Windows.Forms.ToolStripMenuItem resetSettingsToolStripMenuItem;
        private GameBrowseControlSet gameBrowseControlSet1;
        private UnseenTilesDisplay unseenTilesDisplay1;
        private BagDisplay bagDisplay1;
        private AvailableMovesDisplay availableMovesDisplay1;
        private System.ComponentModel.BackgroundWorker aiThinkingBackgroundWorker;
    }
}
