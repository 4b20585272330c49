namespace AudioSpy
{
    partial class Form1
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            GlacialComponents.Controls.GlacialListView.GLVColumn glvColumn1 = new GlacialComponents.Controls.GlacialListView.GLVColumn();
            GlacialComponents.Controls.GlacialListView.GLVColumn glvColumn2 = new GlacialComponents.Controls.GlacialListView.GLVColumn();
            GlacialComponents.Controls.GlacialListView.GLVColumn glvColumn3 = new GlacialComponents.Controls.GlacialListView.GLVColumn();
            GlacialComponents.Controls.GlacialListView.GLVColumn glvColumn4 = new GlacialComponents.Controls.GlacialListView.GLVColumn();
            GlacialComponents.Controls.GlacialListView.GLVColumn glvColumn5 = new GlacialComponents.Controls.GlacialListView.GLVColumn();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.dataGridViewImageColumn1 = new System.Windows.Forms.DataGridViewImageColumn();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.autoCaptureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.registerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.buyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripMain = new System.Windows.Forms.MenuStrip();
            this.toolStripProcesses = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonView = new System.Windows.Forms.ToolStripButton();
            this.toolStripMessages = new System.Windows.Forms.ToolStrip();
            this.toolStripLabelMessages = new System.Windows.Forms.ToolStripLabel();
            this.richTextBoxMessages = new System.Windows.Forms.RichTextBox();
            this.glvProcesses = new GlacialComponents.Controls.GlacialListView.GlacialListView();
            this.cmsProcesses = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.refreshListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewProcessToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.deleteSelectedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageListProcesses = new System.Windows.Forms.ImageList(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.imageListButtons16 = new System.Windows.Forms.ImageList(this.components);
            this.imageListButtons32 = new System.Windows.Forms.ImageList(this.components);
            this.bwMessages = new System.ComponentModel.BackgroundWorker();
            this.trackBarPlaying = new System.Windows.Forms.TrackBar();
            this.timerPlaying = new System.Windows.Forms.Timer(this.components);
            this.menuStripMain.SuspendLayout();
            this.toolStripProcesses.SuspendLayout();
            this.toolStripMessages.SuspendLayout();
            this.cmsProcesses.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarPlaying)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridViewImageColumn1
            // 
            this.dataGridViewImageColumn1.FillWeight = 36.1169F;
            this.dataGridViewImageColumn1.HeaderText = "REC";
            this.dataGridViewImageColumn1.Name = "dataGridViewImageColumn1";
            this.dataGridViewImageColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewImageColumn1.Width = 57;
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.settingsToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // settingsToolStripMenuItem
            // 
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            this.settingsToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
            this.settingsToolStripMenuItem.Text = "Settings ...";
            this.settingsToolStripMenuItem.Click += new System.EventHandler(this.settingsToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.autoCaptureToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(48, 20);
            this.toolsToolStripMenuItem.Text = "&Tools";
            // 
            // autoCaptureToolStripMenuItem
            // 
            this.autoCaptureToolStripMenuItem.Name = "autoCaptureToolStripMenuItem";
            this.autoCaptureToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.autoCaptureToolStripMenuItem.Text = "Auto Capture ...";
            this.autoCaptureToolStripMenuItem.Click += new System.EventHandler(this.autoCaptureToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.registerToolStripMenuItem,
            this.buyToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // registerToolStripMenuItem
            // 
            this.registerToolStripMenuItem.Image = global::AudioSpy.Properties.Resources.upgrade;
            this.registerToolStripMenuItem.Name = "registerToolStripMenuItem";
            this.registerToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this.registerToolStripMenuItem.Text = "Register";
            this.registerToolStripMenuItem.Click += new System.EventHandler(this.registerToolStripMenuItem_Click);
            // 
            // buyToolStripMenuItem
            // 
            this.buyToolStripMenuItem.Image = global::AudioSpy.Properties.Resources.buy;
            this.buyToolStripMenuItem.Name = "buyToolStripMenuItem";
            this.buyToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this.buyToolStripMenuItem.Text = "Buy";
            this.buyToolStripMenuItem.Click += new System.EventHandler(this.buyToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Image = global::AudioSpy.Properties.Resources.sound1;
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // menuStripMain
            // 
            this.menuStripMain.BackColor = System.Drawing.SystemColors.Menu;
            this.menuStripMain.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.menuStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStripMain.Location = new System.Drawing.Point(0, 0);
            this.menuStripMain.Name = "menuStripMain";
            this.menuStripMain.Size = new System.Drawing.Size(884, 24);
            this.menuStripMain.TabIndex = 0;
            this.menuStripMain.Text = "menuStrip1";
            // 
            // toolStripProcesses
            // 
            this.toolStripProcesses.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.toolStripProcesses.AutoSize = false;
            this.toolStripProcesses.BackColor = System.Drawing.Color.LightSteelBlue;
            this.toolStripProcesses.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripProcesses.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripProcesses.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonRefresh,
            this.toolStripButtonView});
            this.toolStripProcesses.Location = new System.Drawing.Point(0, 73);
            this.toolStripProcesses.Name = "toolStripProcesses";
            this.toolStripProcesses.Size = new System.Drawing.Size(884, 28);
            this.toolStripProcesses.TabIndex = 5;
            this.toolStripProcesses.Text = "toolStrip2";
            // 
            // toolStripButtonRefresh
            // 
            this.toolStripButtonRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRefresh.Image = global::AudioSpy.Properties.Resources.refresh;
            this.toolStripButtonRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRefresh.Name = "toolStripButtonRefresh";
            this.toolStripButtonRefresh.Size = new System.Drawing.Size(23, 25);
            this.toolStripButtonRefresh.Text = "Refresh List";
            this.toolStripButtonRefresh.Click += new System.EventHandler(this.toolStripButtonRefresh_Click);
            // 
            // toolStripButtonView
            // 
            this.toolStripButtonView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonView.Image = global::AudioSpy.Properties.Resources.view;
            this.toolStripButtonView.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonView.Name = "toolStripButtonView";
            this.toolStripButtonView.Size = new System.Drawing.Size(23, 25);
            this.toolStripButtonView.Text = "Switch to Process";
            this.toolStripButtonView.Click += new System.EventHandler(this.toolStripButtonView_Click);
            // 
            // toolStripMessages
            // 
            this.toolStripMessages.AutoSize = false;
            this.toolStripMessages.BackColor = System.Drawing.Color.Wheat;
            this.toolStripMessages.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStripMessages.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripMessages.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabelMessages});
            this.toolStripMessages.Location = new System.Drawing.Point(0, 493);
            this.toolStripMessages.Name = "toolStripMessages";
            this.toolStripMessages.Size = new System.Drawing.Size(884, 20);
            this.toolStripMessages.TabIndex = 8;
            this.toolStripMessages.Text = "toolStrip1";
            // 
            // toolStripLabelMessages
            // 
            this.toolStripLabelMessages.Name = "toolStripLabelMessages";
            this.toolStripLabelMessages.Size = new System.Drawing.Size(58, 17);
            this.toolStripLabelMessages.Text = "Messages";
            // 
            // richTextBoxMessages
            // 
            this.richTextBoxMessages.BackColor = System.Drawing.Color.Cornsilk;
            this.richTextBoxMessages.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.richTextBoxMessages.Location = new System.Drawing.Point(0, 513);
            this.richTextBoxMessages.Name = "richTextBoxMessages";
            this.richTextBoxMessages.ReadOnly = true;
            this.richTextBoxMessages.ShowSelectionMargin = true;
            this.richTextBoxMessages.Size = new System.Drawing.Size(884, 49);
            this.richTextBoxMessages.TabIndex = 7;
            this.richTextBoxMessages.Text = "";
            this.richTextBoxMessages.WordWrap = false;
            // 
            // glvProcesses
            // 
            this.glvProcesses.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.glvProcesses.BackColor = System.Drawing.Color.LightSteelBlue;
            glvColumn1.ImageIndex = -1;
            glvColumn1.Name = "ColumnProcess";
            glvColumn1.Text = "Process";
            glvColumn1.Width = 655;
            glvColumn2.ImageIndex = -1;
            glvColumn2.Name = "ColumnTime";
            glvColumn2.Text = "Time";
            glvColumn3.EmbeddedControlType = (GlacialComponents.Controls.GLVCommon.GEmbeddedControlTypes)1;
            glvColumn3.EmbeddedDisplayConditions = (GlacialComponents.Controls.GLVCommon.GEmbeddedDisplayConditions)4;
            glvColumn3.ImageIndex = -1;
            glvColumn3.Name = "ColumnRec";
            glvColumn3.SortType = GlacialComponents.Controls.GLVCommon.SortTypes.None;
            glvColumn3.Text = "Record";
            glvColumn3.Width = 40;
            glvColumn4.EmbeddedControlType = (GlacialComponents.Controls.GLVCommon.GEmbeddedControlTypes)1;
            glvColumn4.EmbeddedDisplayConditions = (GlacialComponents.Controls.GLVCommon.GEmbeddedDisplayConditions)4;
            glvColumn4.ImageIndex = -1;
            glvColumn4.Name = "ColumnStop";
            glvColumn4.SortType = GlacialComponents.Controls.GLVCommon.SortTypes.None;
            glvColumn4.Text = "Stop";
            glvColumn4.Width = 40;
            glvColumn5.EmbeddedControlType = (GlacialComponents.Controls.GLVCommon.GEmbeddedControlTypes)1;
            glvColumn5.EmbeddedDisplayConditions = (GlacialComponents.Controls.GLVCommon.GEmbeddedDisplayConditions)4;
            glvColumn5.ImageIndex = -1;
            glvColumn5.Name = "ColumnPlay";
            glvColumn5.SortType = GlacialComponents.Controls.GLVCommon.SortTypes.None;
            glvColumn5.Text = "Play";
            glvColumn5.Width = 40;
            this.glvProcesses.Columns.AddRange(new GlacialComponents.Controls.GlacialListView.GLVColumn[] {
            glvColumn1,
            glvColumn2,
            glvColumn3,
            glvColumn4,
            glvColumn5});
            this.glvProcesses.ContextMenuStrip = this.cmsProcesses;
            this.glvProcesses.ControlStyle = GlacialComponents.Controls.GlacialListView.GLVControlStyles.XP;
            this.glvProcesses.HotTrackingColor = System.Drawing.SystemColors.HotTrack;
            this.glvProcesses.ImageList = this.imageListProcesses;
            this.glvProcesses.ItemHeight = 40;
            this.glvProcesses.Location = new System.Drawing.Point(0, 99);
            this.glvProcesses.Name = "glvProcesses";
            this.glvProcesses.SelectedTextColor = System.Drawing.SystemColors.HighlightText;
            this.glvProcesses.SelectionColor = System.Drawing.SystemColors.Highlight;
            this.glvProcesses.Size = new System.Drawing.Size(884, 393);
            this.glvProcesses.TabIndex = 9;
            this.glvProcesses.UnfocusedSelectionColor = System.Drawing.SystemColors.Control;
            this.glvProcesses.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.glvProcesses_ControlAdded);
            this.glvProcesses.Resize += new System.EventHandler(this.glvProcesses_Resize);
            // 
            // cmsProcesses
            // 
            this.cmsProcesses.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.refreshListToolStripMenuItem,
            this.viewProcessToolStripMenuItem,
            this.toolStripSeparator1,
            this.deleteSelectedToolStripMenuItem});
            this.cmsProcesses.Name = "cmsProcesses";
            this.cmsProcesses.Size = new System.Drawing.Size(155, 76);
            this.cmsProcesses.Opening += new System.ComponentModel.CancelEventHandler(this.cmsProcesses_Opening);
            // 
            // refreshListToolStripMenuItem
            // 
            this.refreshListToolStripMenuItem.Image = global::AudioSpy.Properties.Resources.refresh;
            this.refreshListToolStripMenuItem.Name = "refreshListToolStripMenuItem";
            this.refreshListToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.refreshListToolStripMenuItem.Text = "Refresh List";
            this.refreshListToolStripMenuItem.Click += new System.EventHandler(this.toolStripButtonRefresh_Click);
            // 
            // viewProcessToolStripMenuItem
            // 
            this.viewProcessToolStripMenuItem.Image = global::AudioSpy.Properties.Resources.view;
            this.viewProcessToolStripMenuItem.Name = "viewProcessToolStripMenuItem";
            this.viewProcessToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.viewProcessToolStripMenuItem.Text = "View Process";
            this.viewProcessToolStripMenuItem.Click += new System.EventHandler(this.toolStripButtonView_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(151, 6);
            // 
            // deleteSelectedToolStripMenuItem
            // 
            this.deleteSelectedToolStripMenuItem.Image = global::AudioSpy.Properties.Resources.delete;
            this.deleteSelectedToolStripMenuItem.Name = "deleteSelectedToolStripMenuItem";
            this.deleteSelectedToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.deleteSelectedToolStripMenuItem.Text = "Delete Selected";
            this.deleteSelectedToolStripMenuItem.Click += new System.EventHandler(this.deleteSelectedToolStripMenuItem_Click);
            // 
            // imageListProcesses
            // 
            this.imageListProcesses.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListProcesses.ImageStream")));
            this.imageListProcesses.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListProcesses.Images.SetKeyName(0, "mute");
            // 
            // imageListButtons16
            // 
            this.imageListButtons16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListButtons16.ImageStream")));
            this.imageListButtons16.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListButtons16.Images.SetKeyName(0, "play");
            this.imageListButtons16.Images.SetKeyName(1, "record");
            this.imageListButtons16.Images.SetKeyName(2, "stop");
            // 
            // imageListButtons32
            // 
            this.imageListButtons32.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListButtons32.ImageStream")));
            this.imageListButtons32.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListButtons32.Images.SetKeyName(0, "play");
            this.imageListButtons32.Images.SetKeyName(1, "record");
            this.imageListButtons32.Images.SetKeyName(2, "stop");
            // 
            // bwMessages
            // 
            this.bwMessages.WorkerReportsProgress = true;
            this.bwMessages.WorkerSupportsCancellation = true;
            this.bwMessages.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwMessages_DoWork);
            // 
            // trackBarPlaying
            // 
            this.trackBarPlaying.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.trackBarPlaying.BackColor = System.Drawing.Color.White;
            this.trackBarPlaying.Enabled = false;
            this.trackBarPlaying.Location = new System.Drawing.Point(0, 27);
            this.trackBarPlaying.Maximum = 100;
            this.trackBarPlaying.Name = "trackBarPlaying";
            this.trackBarPlaying.Size = new System.Drawing.Size(884, 45);
            this.trackBarPlaying.TabIndex = 10;
            this.trackBarPlaying.TickStyle = System.Windows.Forms.TickStyle.None;
            // 
            // timerPlaying
            // 
            this.timerPlaying.Interval = 500;
            this.timerPlaying.Tick += new System.EventHandler(this.timerPlaying_Tick);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(884, 562);
            this.Controls.Add(this.trackBarPlaying);
            this.Controls.Add(this.menuStripMain);
            this.Controls.Add(this.toolStripMessages);
            this.Controls.Add(this.glvProcesses);
            this.Controls.Add(this.richTextBoxMessages);
            this.Controls.Add(this.toolStripProcesses);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStripMain;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "AudioSpy";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Shown += new System.EventHandler(this.Form1_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form1_KeyDown);
            this.menuStripMain.ResumeLayout(false);
            this.menuStripMain.PerformLayout();
            this.toolStripProcesses.ResumeLayout(false);
            this.toolStripProcesses.PerformLayout();
            this.toolStripMessages.ResumeLayout(false);
            this.toolStripMessages.PerformLayout();
            this.cmsProcesses.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.trackBarPlaying)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem registerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem buyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.MenuStrip menuStripMain;
        private System.Windows.Forms.ToolStrip toolStripProcesses;
        private System.Windows.Forms.ToolStripButton toolStripButtonRefresh;
        private System.Windows.Forms.ToolStrip toolStripMessages;
        private System.Windows.Forms.ToolStripLabel toolStripLabelMessages;
        private System.Windows.Forms.RichTextBox richTextBoxMessages;
        private GlacialComponents.Controls.GlacialListView.GlacialListView glvProcesses;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ToolStripMenuItem autoCaptureToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButtonView;
        private System.Windows.Forms.ImageList imageListProcesses;
        private System.Windows.Forms.ImageList imageListButtons16;
        private System.Windows.Forms.ImageList imageListButtons32;
        private System.Windows.Forms.ContextMenuStrip cmsProcesses;
        private System.Windows.Forms.ToolStripMenuItem deleteSelectedToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem refreshListToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewProcessToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.ComponentModel.BackgroundWorker bwMessages;
        private System.Windows.Forms.TrackBar trackBarPlaying;
        private System.Windows.Forms.Timer timerPlaying;
    }
}
