/*
 * A settings dialog that edits the capture directory, the order and inclusion of file-name parts,
 * and the auto refresh interval, reading and writing them through static `Settings` fields. The
 * constructor builds one tile per part, loads the configuration if it has not been read yet, and
 * then either marks each part as excluded or moves it to its stored position. The list buttons and
 * keys move, exclude or re-include the selected tile, and these actions rebuild the sample file
 * name from the checked tiles. Save stores everything only when the directory exists and then
 * closes the form; Escape closes it without saving.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Threading;

namespace AudioSpy
{
    public class FormSettings : Form
    {
        /// <summary>
        /// Owns the image lists created with it, which `Dispose` releases.
        /// </summary>
        private IContainer components;
        private ImageList imageList1;
        private FolderBrowserDialog folderBrowserDialog1;
        private Button buttonSave;
        private Button buttonDir;
        private TextBox textBoxDir;
        private GroupBox groupBoxCaptureDir;
        private GroupBox groupBoxFileFormat;
        /// <summary>
        /// The tile order is the order of parts in the file name, and `Checked` marks a part as
        /// included.
        /// </summary>
        private ListView listViewFileFormat;
        private ImageList imageListFileFormat;
        private Button buttonUp;
        private Button buttonDown;
        private Button buttonDelete;
        private Button buttonAdd;
        private GroupBox groupBoxRefreshList;
        private Label labelEvery;
        private CheckBox checkBoxUseAutoRefresh;
        /// <summary>
        /// Allows 1 to 86400, with a designer default of 3.
        /// </summary>
        private NumericUpDown numericUpDownRefreshEvery;
        private Label labelSeconds;
        private Label labelMax;
        private Label labelSample;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
              components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; the up, down, add and delete buttons start disabled until a tile is
        /// selected.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSettings));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.buttonSave = new System.Windows.Forms.Button();
            this.buttonDir = new System.Windows.Forms.Button();
            this.textBoxDir = new System.Windows.Forms.TextBox();
            this.groupBoxCaptureDir = new System.Windows.Forms.GroupBox();
            this.groupBoxFileFormat = new System.Windows.Forms.GroupBox();
            this.labelSample = new System.Windows.Forms.Label();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonDown = new System.Windows.Forms.Button();
            this.buttonUp = new System.Windows.Forms.Button();
            this.listViewFileFormat = new System.Windows.Forms.ListView();
            this.imageListFileFormat = new System.Windows.Forms.ImageList(this.components);
            this.groupBoxRefreshList = new System.Windows.Forms.GroupBox();
            this.labelSeconds = new System.Windows.Forms.Label();
            this.labelMax = new System.Windows.Forms.Label();
            this.labelEvery = new System.Windows.Forms.Label();
            this.checkBoxUseAutoRefresh = new System.Windows.Forms.CheckBox();
            this.numericUpDownRefreshEvery = new System.Windows.Forms.NumericUpDown();
            this.groupBoxCaptureDir.SuspendLayout();
            this.groupBoxFileFormat.SuspendLayout();
            this.groupBoxRefreshList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRefreshEvery)).BeginInit();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "folder32.png");
            this.imageList1.Images.SetKeyName(1, "save.png");
            // 
            // buttonSave
            // 
            this.buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonSave.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonSave.ImageKey = "save.png";
            this.buttonSave.ImageList = this.imageList1;
            this.buttonSave.Location = new System.Drawing.Point(461, 320);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Padding = new System.Windows.Forms.Padding(20, 0, 20, 0);
            this.buttonSave.Size = new System.Drawing.Size(107, 33);
            this.buttonSave.TabIndex = 1;
            this.buttonSave.Text = "SAVE";
            this.buttonSave.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonDir
            // 
            this.buttonDir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDir.ImageKey = "folder32.png";
            this.buttonDir.ImageList = this.imageList1;
            this.buttonDir.Location = new System.Drawing.Point(524, 19);
            this.buttonDir.Name = "buttonDir";
            this.buttonDir.Size = new System.Drawing.Size(28, 23);
            this.buttonDir.TabIndex = 1;
            this.buttonDir.UseVisualStyleBackColor = true;
            this.buttonDir.Click += new System.EventHandler(this.buttonDir_Click);
            // 
            // textBoxDir
            // 
            this.textBoxDir.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxDir.Location = new System.Drawing.Point(6, 21);
            this.textBoxDir.Name = "textBoxDir";
            this.textBoxDir.Size = new System.Drawing.Size(512, 20);
            this.textBoxDir.TabIndex = 0;
            this.textBoxDir.Enter += new System.EventHandler(this.textBoxDir_Enter);
            // 
            // groupBoxCaptureDir
            // 
            this.groupBoxCaptureDir.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxCaptureDir.Controls.Add(this.textBoxDir);
            this.groupBoxCaptureDir.Controls.Add(this.buttonDir);
            this.groupBoxCaptureDir.Location = new System.Drawing.Point(12, 12);
            this.groupBoxCaptureDir.Name = "groupBoxCaptureDir";
            this.groupBoxCaptureDir.Size = new System.Drawing.Size(558, 55);
            this.groupBoxCaptureDir.TabIndex = 2;
            this.groupBoxCaptureDir.TabStop = false;
            this.groupBoxCaptureDir.Text = "Capture Directory";
            // 
            // groupBoxFileFormat
            // 
            this.groupBoxFileFormat.Controls.Add(this.labelSample);
            this.groupBoxFileFormat.Controls.Add(this.buttonAdd);
            this.groupBoxFileFormat.Controls.Add(this.buttonDelete);
            this.groupBoxFileFormat.Controls.Add(this.buttonDown);
            this.groupBoxFileFormat.Controls.Add(this.buttonUp);
            this.groupBoxFileFormat.Controls.Add(this.listViewFileFormat);
            this.groupBoxFileFormat.Location = new System.Drawing.Point(12, 73);
            this.groupBoxFileFormat.Name = "groupBoxFileFormat";
            this.groupBoxFileFormat.Size = new System.Drawing.Size(308, 241);
            this.groupBoxFileFormat.TabIndex = 3;
            this.groupBoxFileFormat.TabStop = false;
            this.groupBoxFileFormat.Text = "File Name Format";
            // 
            // labelSample
            // 
            this.labelSample.AutoSize = true;
            this.labelSample.Location = new System.Drawing.Point(16, 214);
            this.labelSample.Name = "labelSample";
            this.labelSample.Size = new System.Drawing.Size(45, 13);
            this.labelSample.TabIndex = 5;
            this.labelSample.Text = "Sample:";
            // 
            // buttonAdd
            // 
            this.buttonAdd.Enabled = false;
            this.buttonAdd.Image = global::AudioSpy.Properties.Resources.add;
            this.buttonAdd.Location = new System.Drawing.Point(230, 111);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(60, 40);
            this.buttonAdd.TabIndex = 1;
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Enabled = false;
            this.buttonDelete.Image = ((System.Drawing.Image)(resources.GetObject("buttonDelete.Image")));
            this.buttonDelete.Location = new System.Drawing.Point(230, 157);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(60, 40);
            this.buttonDelete.TabIndex = 1;
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonDown
            // 
            this.buttonDown.Enabled = false;
            this.buttonDown.Image = global::AudioSpy.Properties.Resources.down;
            this.buttonDown.Location = new System.Drawing.Point(230, 65);
            this.buttonDown.Name = "buttonDown";
            this.buttonDown.Size = new System.Drawing.Size(60, 40);
            this.buttonDown.TabIndex = 1;
            this.buttonDown.UseVisualStyleBackColor = true;
            this.buttonDown.Click += new System.EventHandler(this.buttonDown_Click);
            // 
            // buttonUp
            // 
            this.buttonUp.Enabled = false;
            this.buttonUp.Image = global::AudioSpy.Properties.Resources.up;
            this.buttonUp.Location = new System.Drawing.Point(230, 19);
            this.buttonUp.Name = "buttonUp";
            this.buttonUp.Size = new System.Drawing.Size(60, 40);
            this.buttonUp.TabIndex = 1;
            this.buttonUp.UseVisualStyleBackColor = true;
            this.buttonUp.Click += new System.EventHandler(this.buttonUp_Click);
            // 
            // listViewFileFormat
            // 
            this.listViewFileFormat.Alignment = System.Windows.Forms.ListViewAlignment.Left;
            this.listViewFileFormat.AutoArrange = false;
            this.listViewFileFormat.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listViewFileFormat.HideSelection = false;
            this.listViewFileFormat.LargeImageList = this.imageListFileFormat;
            this.listViewFileFormat.Location = new System.Drawing.Point(19, 19);
            this.listViewFileFormat.MultiSelect = false;
            this.listViewFileFormat.Name = "listViewFileFormat";
            this.listViewFileFormat.Size = new System.Drawing.Size(205, 178);
            this.listViewFileFormat.SmallImageList = this.imageListFileFormat;
            this.listViewFileFormat.TabIndex = 0;
            this.listViewFileFormat.UseCompatibleStateImageBehavior = false;
            this.listViewFileFormat.View = System.Windows.Forms.View.Tile;
            this.listViewFileFormat.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listViewFileFormat_ItemSelectionChanged);
            this.listViewFileFormat.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewFileFormat_KeyDown);
            // 
            // imageListFileFormat
            // 
            this.imageListFileFormat.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListFileFormat.ImageStream")));
            this.imageListFileFormat.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListFileFormat.Images.SetKeyName(0, "counter");
            this.imageListFileFormat.Images.SetKeyName(1, "date");
            this.imageListFileFormat.Images.SetKeyName(2, "process");
            this.imageListFileFormat.Images.SetKeyName(3, "time");
            this.imageListFileFormat.Images.SetKeyName(4, "delete");
            // 
            // groupBoxRefreshList
            // 
            this.groupBoxRefreshList.Controls.Add(this.numericUpDownRefreshEvery);
            this.groupBoxRefreshList.Controls.Add(this.labelSeconds);
            this.groupBoxRefreshList.Controls.Add(this.labelMax);
            this.groupBoxRefreshList.Controls.Add(this.labelEvery);
            this.groupBoxRefreshList.Controls.Add(this.checkBoxUseAutoRefresh);
            this.groupBoxRefreshList.Location = new System.Drawing.Point(326, 73);
            this.groupBoxRefreshList.Name = "groupBoxRefreshList";
            this.groupBoxRefreshList.Size = new System.Drawing.Size(244, 105);
            this.groupBoxRefreshList.TabIndex = 4;
            this.groupBoxRefreshList.TabStop = false;
            this.groupBoxRefreshList.Text = "Auto Refresh Processes List";
            // 
            // labelSeconds
            // 
            this.labelSeconds.AutoSize = true;
            this.labelSeconds.Location = new System.Drawing.Point(174, 50);
            this.labelSeconds.Name = "labelSeconds";
            this.labelSeconds.Size = new System.Drawing.Size(47, 13);
            this.labelSeconds.TabIndex = 1;
            this.labelSeconds.Text = "seconds";
            // 
            // labelMax
            // 
            this.labelMax.AutoSize = true;
            this.labelMax.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.labelMax.Location = new System.Drawing.Point(24, 79);
            this.labelMax.Name = "labelMax";
            this.labelMax.Size = new System.Drawing.Size(147, 13);
            this.labelMax.TabIndex = 1;
            this.labelMax.Text = "Max = 86400 seconds (1 day)";
            // 
            // labelEvery
            // 
            this.labelEvery.AutoSize = true;
            this.labelEvery.Location = new System.Drawing.Point(24, 50);
            this.labelEvery.Name = "labelEvery";
            this.labelEvery.Size = new System.Drawing.Size(74, 13);
            this.labelEvery.TabIndex = 1;
            this.labelEvery.Text = "Refresh Every";
            // 
            // checkBoxUseAutoRefresh
            // 
            this.checkBoxUseAutoRefresh.AutoSize = true;
            this.checkBoxUseAutoRefresh.Location = new System.Drawing.Point(27, 22);
            this.checkBoxUseAutoRefresh.Name = "checkBoxUseAutoRefresh";
            this.checkBoxUseAutoRefresh.Size = new System.Drawing.Size(110, 17);
            this.checkBoxUseAutoRefresh.TabIndex = 0;
            this.checkBoxUseAutoRefresh.Text = "Use Auto Refresh";
            this.checkBoxUseAutoRefresh.UseVisualStyleBackColor = true;
            this.checkBoxUseAutoRefresh.CheckedChanged += new System.EventHandler(this.checkBoxUseAutoRefresh_CheckedChanged);
            // 
            // numericUpDownRefreshEvery
            // 
            this.numericUpDownRefreshEvery.Location = new System.Drawing.Point(109, 48);
            this.numericUpDownRefreshEvery.Maximum = new decimal(new int[] {
            86400,
            0,
            0,
            0});
            this.numericUpDownRefreshEvery.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownRefreshEvery.Name = "numericUpDownRefreshEvery";
            this.numericUpDownRefreshEvery.Size = new System.Drawing.Size(62, 20);
            this.numericUpDownRefreshEvery.TabIndex = 2;
            this.numericUpDownRefreshEvery.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // FormSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(580, 365);
            this.Controls.Add(this.groupBoxRefreshList);
            this.Controls.Add(this.groupBoxFileFormat);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.groupBoxCaptureDir);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "FormSettings";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "SETTINGS";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormSettings_KeyDown);
            this.groupBoxCaptureDir.ResumeLayout(false);
            this.groupBoxCaptureDir.PerformLayout();
            this.groupBoxFileFormat.ResumeLayout(false);
            this.groupBoxFileFormat.PerformLayout();
            this.groupBoxRefreshList.ResumeLayout(false);
            this.groupBoxRefreshList.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRefreshEvery)).EndInit();
            this.ResumeLayout(false);

        }

        public FormSettings()
        {
            this.InitializeComponent();
            // Each tile's `Name` is the key that the `Settings.file_*.name` lookups resolve
            // through the collection's string indexer; `Tag` is the text that `setSample` shows
            // for that part.
            ListViewItem listViewItem1 = new ListViewItem("PROCESS NAME", "process");
            ListViewItem listViewItem2 = new ListViewItem("DATE", "date");
            ListViewItem listViewItem3 = new ListViewItem("TIME", "time");
            ListViewItem listViewItem4 = new ListViewItem("COUNTER", "counter");
            listViewItem1.Checked = true;
            listViewItem1.StateImageIndex = 1;
            listViewItem1.Name = "process";
            listViewItem1.Tag = "wmplayer.exe";
            listViewItem2.Checked = true;
            listViewItem2.StateImageIndex = 1;
            listViewItem2.Name = "date";
            listViewItem2.Tag = "01.01.2012";
            listViewItem3.Checked = true;
            listViewItem3.StateImageIndex = 1;
            listViewItem3.Name = "time";
            listViewItem3.Tag = "12h00min";
            listViewItem4.Checked = true;
            listViewItem4.StateImageIndex = 1;
            listViewItem4.Name = "counter";
            listViewItem4.Tag = "1";
            this.listViewFileFormat.Items.AddRange(new ListViewItem[4] { listViewItem1, listViewItem2, listViewItem3, listViewItem4 });
            // The configuration file is read only while no directory is loaded yet.
            if (Settings.saveToDirectory == null)
                Settings.readConfigurationFile();
            this.textBoxDir.Text = Settings.saveToDirectory;
            this.checkBoxUseAutoRefresh.Checked = Settings.autoRefreshU;
            // The check box starts unchecked, so assigning false raises no `CheckedChanged`; the
            // dependent controls have to be disabled here by hand.
            if (!Settings.autoRefreshU)
            {
                this.numericUpDownRefreshEvery.Enabled = false;
                this.labelEvery.Enabled = false;
                this.labelSeconds.Enabled = false;
            }
            this.numericUpDownRefreshEvery.Text = Settings.autoRefreshSec.ToString();
            // A `poz` of 0 means the part is excluded, and the tile keeps its current place. A
            // `poz` of n moves the tile to index n-1. The moves run in the order process, date,
            // time, counter, each from the tile's current index. For example, process 2 and date 1
            // move process from 0 to 1, giving date, process, time, counter; date is then already
            // at 0. If no part gets moved, `setSample` never runs and the label keeps its designer
            // text.
            if (Settings.file_process.poz == 0)
            {
                this.listViewFileFormat.Items[Settings.file_process.name].ImageKey = "delete";
                this.listViewFileFormat.Items[Settings.file_process.name].ForeColor = Color.Firebrick;
                this.listViewFileFormat.Items[Settings.file_process.name].Checked = false;
            }
            else
                this.moveItem(this.listViewFileFormat.Items.IndexOf(this.listViewFileFormat.Items[Settings.file_process.name]), Settings.file_process.poz - 1);
            if (Settings.file_date.poz == 0)
            {
                this.listViewFileFormat.Items[Settings.file_date.name].ImageKey = "delete";
                this.listViewFileFormat.Items[Settings.file_date.name].ForeColor = Color.Firebrick;
                this.listViewFileFormat.Items[Settings.file_date.name].Checked = false;
            }
            else
                this.moveItem(this.listViewFileFormat.Items.IndexOf(this.listViewFileFormat.Items[Settings.file_date.name]), Settings.file_date.poz - 1);
            if (Settings.file_time.poz == 0)
            {
                this.listViewFileFormat.Items[Settings.file_time.name].ImageKey = "delete";
                this.listViewFileFormat.Items[Settings.file_time.name].ForeColor = Color.Firebrick;
                this.listViewFileFormat.Items[Settings.file_time.name].Checked = false;
            }
            else
                this.moveItem(this.listViewFileFormat.Items.IndexOf(this.listViewFileFormat.Items[Settings.file_time.name]), Settings.file_time.poz - 1);
            if (Settings.file_counter.poz == 0)
            {
                this.listViewFileFormat.Items[Settings.file_counter.name].ImageKey = "delete";
                this.listViewFileFormat.Items[Settings.file_counter.name].ForeColor = Color.Firebrick;
                this.listViewFileFormat.Items[Settings.file_counter.name].Checked = false;
            }
            else
                this.moveItem(this.listViewFileFormat.Items.IndexOf(this.listViewFileFormat.Items[Settings.file_counter.name]), Settings.file_counter.poz - 1);
        }

        private void buttonDir_Click(object sender, EventArgs e)
        {
            // Browsing starts at the typed folder only if it exists. A cancelled dialog leaves the
            // text unchanged.
            if (Directory.Exists(this.textBoxDir.Text))
                this.folderBrowserDialog1.SelectedPath = this.textBoxDir.Text;
            if (this.folderBrowserDialog1.ShowDialog() != DialogResult.OK)
                return;
            this.textBoxDir.Text = this.folderBrowserDialog1.SelectedPath;
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            // The box is repainted white and held for 100 ms so that a repeated failure visibly
            // flashes before turning coral again.
            this.textBoxDir.BackColor = Color.White;
            this.textBoxDir.Refresh();
            Thread.Sleep(100);
            if (Directory.Exists(this.textBoxDir.Text))
            {
                ListViewItem listViewItem = this.listViewFileFormat.Items[Settings.file_process.name];
                // Each part stores its 1-based tile index, or 0 when unchecked. For the order
                // date, process, time, counter with time unchecked, this saves date 1, process 2,
                // time 0 and counter 4, so the stored numbers can have gaps.
                Settings.file_process.poz = listViewItem.Checked ? this.listViewFileFormat.Items.IndexOf(listViewItem) + 1 : 0;
                listViewItem = this.listViewFileFormat.Items[Settings.file_date.name];
                Settings.file_date.poz = listViewItem.Checked ? this.listViewFileFormat.Items.IndexOf(listViewItem) + 1 : 0;
                listViewItem = this.listViewFileFormat.Items[Settings.file_time.name];
                Settings.file_time.poz = listViewItem.Checked ? this.listViewFileFormat.Items.IndexOf(listViewItem) + 1 : 0;
                listViewItem = this.listViewFileFormat.Items[Settings.file_counter.name];
                Settings.file_counter.poz = listViewItem.Checked ? this.listViewFileFormat.Items.IndexOf(listViewItem) + 1 : 0;
                Settings.saveToDirectory = this.textBoxDir.Text;
                Settings.autoRefreshU = this.checkBoxUseAutoRefresh.Checked;
                try
                {
                    // Text that does not convert is stored as 0.
                    Settings.autoRefreshSec = Convert.ToInt32(this.numericUpDownRefreshEvery.Text);
                }
                catch
                {
                    Settings.autoRefreshSec = 0;
                }
                Settings.writeConfigurationFile();
            }
            else
            {
                // With a missing directory nothing is stored, and the form stays open with the box
                // marked.
                this.textBoxDir.BackColor = Color.Coral;
                return;
            }
            this.Close();
        }

        private void textBoxDir_Enter(object sender, EventArgs e)
        {
            // Clears the coral failure mark once the user returns to the box.
            this.textBoxDir.BackColor = Color.White;
        }

        /// <summary>
        /// With Tile view and AutoArrange off, the screen position does not follow the index. The
        /// item is reinserted so its index matches, and once the tiles are laid out each one is
        /// given by hand the position that its new index had, so the tiles between the two ends
        /// shift by one as well. Errors are swallowed, and the sample is rebuilt even when nothing
        /// moved.
        /// </summary>
        private void moveItem(int startPoz, int endPoz)
        {
            try
            {
                // When the indices are equal or negative, the move is skipped, and `setSample`
                // still runs.
                if (startPoz != endPoz && startPoz >= 0 && (endPoz >= 0 && this.listViewFileFormat.Items.Count >= endPoz) && this.listViewFileFormat.Items.Count >= startPoz)
                {
                    ListViewItem listViewItem = this.listViewFileFormat.Items[startPoz];
                    // Screen positions are captured by index before the reorder, so they can be
                    // handed back after it.
                    Point[] points = new Point[this.listViewFileFormat.Items.Count];
                    for (int i = 0; i < points.Length; i++)
                        points[i] = this.listViewFileFormat.Items[i].Position;
                    // Removing and then inserting shifts the tiles in between. Moving index 0 to 2
                    // in A, B, C, D gives B, C, A, D.
                    this.listViewFileFormat.Items.Remove(listViewItem);
                    this.listViewFileFormat.Items.Insert(endPoz, listViewItem);
                    // Without a handle, only the index order changes.
                    if (this.listViewFileFormat.IsHandleCreated)
                        for (int i = 0; i < points.Length; i++)
                            this.listViewFileFormat.Items[i].Position = points[i];
                    this.listViewFileFormat.Refresh();
                }
            }
            catch
            {
            }
            this.setSample();
        }

        private void buttonUp_Click(object sender, EventArgs e)
        {
            // Up is enabled only when a tile other than the first is selected, which keeps the
            // target index at 0 or above.
            this.moveItem(this.listViewFileFormat.SelectedIndices[0], this.listViewFileFormat.SelectedIndices[0] - 1);
        }

        private void buttonDown_Click(object sender, EventArgs e)
        {
            // Down is enabled only when a tile other than the last is selected.
            this.moveItem(this.listViewFileFormat.SelectedIndices[0], this.listViewFileFormat.SelectedIndices[0] + 1);
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            try
            {
                // The counter part can never be excluded here. An empty selection throws, and the
                // exception is swallowed.
                if (this.listViewFileFormat.SelectedItems[0].Text.ToUpper() != "COUNTER")
                {
                    this.listViewFileFormat.SelectedItems[0].ImageKey = "delete";
                    this.listViewFileFormat.SelectedItems[0].ForeColor = Color.Firebrick;
                    this.listViewFileFormat.SelectedItems[0].Checked = false;
                    this.buttonAdd.Enabled = true;
                    // Only the opposite action stays available for the same tile.
                    this.buttonDelete.Enabled = false;
                }
            }
            catch
            {
            }
            this.setSample();
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.listViewFileFormat.SelectedItems[0].Text.ToUpper() != "COUNTER")
                {
                    // The icon is restored from the tile's text, replacing the delete icon.
                    switch (this.listViewFileFormat.SelectedItems[0].Text.ToUpper())
                    {
                        case "PROCESS NAME":
                            this.listViewFileFormat.SelectedItems[0].ImageKey = "process";
                            break;
                        case "DATE":
                            this.listViewFileFormat.SelectedItems[0].ImageKey = "date";
                            break;
                        case "TIME":
                            this.listViewFileFormat.SelectedItems[0].ImageKey = "time";
                            break;
                        case "COUNTER":
                            this.listViewFileFormat.SelectedItems[0].ImageKey = "counter";
                            break;
                    }
                    this.listViewFileFormat.SelectedItems[0].ForeColor = Color.Black;
                    this.listViewFileFormat.SelectedItems[0].Checked = true;
                    this.buttonAdd.Enabled = false;
                    this.buttonDelete.Enabled = true;
                }
            }
            catch
            {
            }
            this.setSample();
        }

        private void listViewFileFormat_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // All four buttons are disabled first, so a deselection leaves them off.
            this.buttonDown.Enabled = false;
            this.buttonUp.Enabled = false;
            this.buttonAdd.Enabled = false;
            this.buttonDelete.Enabled = false;
            if (!e.IsSelected)
                return;
            // The first tile can only move down, and the last only up. A single tile counts as the
            // first.
            if (this.listViewFileFormat.Items.IndexOf(e.Item) == 0)
            {
                this.buttonDown.Enabled = true;
                this.buttonUp.Enabled = false;
            }
            else if (this.listViewFileFormat.Items.IndexOf(e.Item) == this.listViewFileFormat.Items.Count - 1)
            {
                this.buttonDown.Enabled = false;
                this.buttonUp.Enabled = true;
            }
            else
            {
                this.buttonDown.Enabled = true;
                this.buttonUp.Enabled = true;
            }
            // The counter tile gets neither add nor delete.
            if (e.Item.Text.ToUpper() == "COUNTER")
                return;
            // An included part offers delete, and an excluded part offers add.
            if (e.Item.Checked)
                this.buttonDelete.Enabled = true;
            else
                this.buttonAdd.Enabled = true;
        }

        private void listViewFileFormat_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys act only with exactly one selected tile. They call the click handlers directly,
            // whatever the buttons' `Enabled` state.
            if (this.listViewFileFormat.SelectedItems.Count != 1)
                return;
            if (e.KeyCode == Keys.Delete)
            {
                this.buttonDelete_Click(this.buttonDelete, EventArgs.Empty);
            }
            else
            {
                // Insert and Enter re-include a part, Up and Down move it, and Delete excludes it;
                // other keys do nothing.
                if (e.KeyCode != Keys.Insert && e.KeyCode != Keys.Return)
                {
                    if (e.KeyCode == Keys.Down)
                    {
                        this.buttonDown_Click(this.buttonDown, EventArgs.Empty);
                        return;
                    }
                    if (e.KeyCode == Keys.Up)
                    {
                        this.buttonUp_Click(this.buttonUp, EventArgs.Empty);
                        return;
                    }
                    else
                        return;
                }
                this.buttonAdd_Click(this.buttonAdd, EventArgs.Empty);
            }
        }

        private void checkBoxUseAutoRefresh_CheckedChanged(object sender, EventArgs e)
        {
            // The interval box and its labels are usable only while auto refresh is checked.
            if (this.checkBoxUseAutoRefresh.Checked)
            {
                this.labelEvery.Enabled = true;
                this.labelSeconds.Enabled = true;
                this.numericUpDownRefreshEvery.Enabled = true;
            }
            else
            {
                this.labelEvery.Enabled = false;
                this.labelSeconds.Enabled = false;
                this.numericUpDownRefreshEvery.Enabled = false;
            }
        }

        private void setSample()
        {
            try
            {
                this.labelSample.SuspendLayout();
                this.labelSample.Text = "Sample: ";
                // Each checked tile adds its `Tag` and an underscore, in list order.
                foreach (ListViewItem item in this.listViewFileFormat.Items)
                {
                    if (item.Checked)
                        this.labelSample.Text += item.Tag.ToString() + "_";
                }
                // Drops the last underscore. With process, date and counter checked, the label
                // reads "Sample: wmplayer.exe_01.01.2012_1.wav". With none checked, this drops the
                // space instead, giving "Sample:.wav".
                this.labelSample.Text = this.labelSample.Text.Remove(this.labelSample.Text.Length - 1);
                this.labelSample.Text += ".wav";
                this.labelSample.ResumeLayout(true);
            }
            catch
            {
            }
        }

        private void FormSettings_KeyDown(object sender, KeyEventArgs e)
        {
            // `KeyPreview` is on, so Escape closes the form from any control, and nothing is
            // saved.
            if (e.KeyCode != Keys.Escape)
                return;
            this.Close();
        }
    }
}
