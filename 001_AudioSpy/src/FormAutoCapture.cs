using System;
using System.Windows.Forms;

namespace AudioSpy
{
    /// <summary>
    /// Auto Capture dialog: the process names that are recorded automatically when they play sound.
    /// Each name is checked while its auto capture is on. SAVE writes the list to Settings.ini.
    /// </summary>
    public class FormAutoCapture : Form
    {
        private CheckedListBox checkedListBoxProcesses;
        private TextBox textBoxProcess;
        private Button buttonAdd;
        private Button buttonDelete;
        private Button buttonSave;

        public FormAutoCapture()
        {
            this.InitializeComponent();
            foreach (Settings.autoCaptureProcess autoCaptureProcess in Settings.autoCaptureList)
            {
                this.checkedListBoxProcesses.Items.Add(autoCaptureProcess.process, autoCaptureProcess.autoCapture);
            }
        }

        private void InitializeComponent()
        {
            this.checkedListBoxProcesses = new System.Windows.Forms.CheckedListBox();
            this.textBoxProcess = new System.Windows.Forms.TextBox();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // checkedListBoxProcesses
            // 
            this.checkedListBoxProcesses.CheckOnClick = true;
            this.checkedListBoxProcesses.Location = new System.Drawing.Point(12, 12);
            this.checkedListBoxProcesses.Name = "checkedListBoxProcesses";
            this.checkedListBoxProcesses.Size = new System.Drawing.Size(250, 184);
            this.checkedListBoxProcesses.TabIndex = 0;
            // 
            // textBoxProcess
            // 
            this.textBoxProcess.Location = new System.Drawing.Point(12, 206);
            this.textBoxProcess.Name = "textBoxProcess";
            this.textBoxProcess.Size = new System.Drawing.Size(250, 20);
            this.textBoxProcess.TabIndex = 1;
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new System.Drawing.Point(272, 204);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(75, 23);
            this.buttonAdd.TabIndex = 2;
            this.buttonAdd.Text = "Add";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Location = new System.Drawing.Point(272, 12);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(75, 23);
            this.buttonDelete.TabIndex = 3;
            this.buttonDelete.Text = "Delete";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonSave.Location = new System.Drawing.Point(272, 240);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(75, 33);
            this.buttonSave.TabIndex = 4;
            this.buttonSave.Text = "SAVE";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // FormAutoCapture
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(359, 285);
            this.Controls.Add(this.checkedListBoxProcesses);
            this.Controls.Add(this.textBoxProcess);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.buttonSave);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAutoCapture";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "AUTO CAPTURE";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormAutoCapture_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            if (this.textBoxProcess.Text.Trim() == "")
                return;
            this.checkedListBoxProcesses.Items.Add(this.textBoxProcess.Text.Trim(), true);
            this.textBoxProcess.Text = "";
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            if (this.checkedListBoxProcesses.SelectedIndex >= 0)
                this.checkedListBoxProcesses.Items.RemoveAt(this.checkedListBoxProcesses.SelectedIndex);
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            Settings.autoCaptureList.Clear();
            for (int i = 0; i < this.checkedListBoxProcesses.Items.Count; i++)
            {
                Settings.autoCaptureList.Add(new Settings.autoCaptureProcess(this.checkedListBoxProcesses.Items[i].ToString(), this.checkedListBoxProcesses.GetItemChecked(i)));
            }
            Settings.writeConfigurationFile();
            if (Settings.autoCaptureOn())
                Settings.refreshAutoCaptureTimer.Start();
            else
                Settings.refreshAutoCaptureTimer.Stop();
            this.Close();
        }

        private void FormAutoCapture_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                this.Close();
        }
    }
}
