/*
 * Shows a notice dialog with a picture, a "Buy Full Version" label and link, and a panel for the
 * notice text. On load it shows the first notice file found beside the executable (notice.htm,
 * then notice.html, then notice.txt) or built-in demo text, and reads the link text from "Buy
 * link.txt" or uses a default URL. Escape closes the form, and clicking the link passes its text
 * to Form1.followLink.
 */
namespace AudioSpy
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    public class FormDemoNotice : Form
    {
        private IContainer components;
        private LinkLabel linkLabelBuy;
        private Label labelBuy;
        private Panel panel1;
        private PictureBox pictureBox1;
        private RichTextBox richTextBox1;
        private WebBrowser webBrowser1;

        public FormDemoNotice()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Disposes the designer container only when called from Dispose(), not from the finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This fires even while a child control has focus, because InitializeComponent sets
        /// KeyPreview to true.
        /// </summary>
        private void FormDemoNotice_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                base.Close();
            }
        }

        private void FormDemoNotice_Load(object sender, EventArgs e)
        {
            try
            {
                if (File.Exists(Application.StartupPath + @"\notice.htm"))
                {
                    this.webBrowser1.Navigate(Application.StartupPath + @"\notice.htm");
                    // The browser and rich text box both dock-fill panel1, so the one brought to
                    // front is the one visible.
                    this.webBrowser1.BringToFront();
                }
                else if (File.Exists(Application.StartupPath + @"\notice.html"))
                {
                    this.webBrowser1.Navigate(Application.StartupPath + @"\notice.html");
                    this.webBrowser1.BringToFront();
                }
                else if (File.Exists(Application.StartupPath + @"\notice.txt"))
                {
                    this.richTextBox1.Text = File.ReadAllText(Application.StartupPath + @"\notice.txt");
                    this.richTextBox1.BringToFront();
                }
                else
                {
                    this.richTextBox1.Text = "DEMO version!";
                    this.richTextBox1.Text += Environment.NewLine + "Demo version has 1 minute limit for recording sound per process.";
                    this.richTextBox1.Text += Environment.NewLine + "Buy full version!";
                    this.richTextBox1.BringToFront();
                }
            }
            catch (Exception ex)
            {
                // If a notice file exists but cannot be opened or read, the exception message is
                // shown in its place.
                this.richTextBox1.Text = ex.Message;
                this.richTextBox1.BringToFront();
            }
            if (File.Exists(Application.StartupPath + @"\Buy link.txt"))
            {
                try
                {
                    // The whole file, including any trailing newline, becomes the link text.
                    this.linkLabelBuy.Text = File.ReadAllText(Application.StartupPath + @"\Buy link.txt");
                }
                catch
                {
                    this.linkLabelBuy.Text = "http://shop.example";
                }
            }
            else
            {
                this.linkLabelBuy.Text = "http://shop.example";
            }
        }

        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(FormDemoNotice));
            this.pictureBox1 = new PictureBox();
            this.webBrowser1 = new WebBrowser();
            this.richTextBox1 = new RichTextBox();
            this.panel1 = new Panel();
            this.linkLabelBuy = new LinkLabel();
            this.labelBuy = new Label();
            ((ISupportInitialize)this.pictureBox1).BeginInit();
            this.panel1.SuspendLayout();
            base.SuspendLayout();
            this.pictureBox1.BorderStyle = BorderStyle.Fixed3D;
            this.pictureBox1.Image = Properties.Resources.sound1;
            this.pictureBox1.Location = new Point(12, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(143, 133);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.webBrowser1.Dock = DockStyle.Fill;
            this.webBrowser1.Location = new Point(0, 0);
            this.webBrowser1.MinimumSize = new Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new Size(417, 344);
            this.webBrowser1.TabIndex = 1;
            this.richTextBox1.Dock = DockStyle.Fill;
            this.richTextBox1.Location = new Point(0, 0);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.Size = new Size(417, 344);
            this.richTextBox1.TabIndex = 2;
            this.richTextBox1.Text = "";
            this.panel1.BorderStyle = BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.webBrowser1);
            this.panel1.Controls.Add(this.richTextBox1);
            this.panel1.Location = new Point(161, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(421, 348);
            this.panel1.TabIndex = 3;
            this.linkLabelBuy.AutoSize = true;
            this.linkLabelBuy.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.linkLabelBuy.Location = new Point(12, 185);
            this.linkLabelBuy.MaximumSize = new Size(145, 0);
            this.linkLabelBuy.Name = "linkLabelBuy";
            this.linkLabelBuy.Size = new Size(0, 13);
            this.linkLabelBuy.TabIndex = 3;
            this.linkLabelBuy.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabelBuy_LinkClicked);
            this.labelBuy.AutoSize = true;
            this.labelBuy.Location = new Point(12, 161);
            this.labelBuy.Name = "labelBuy";
            this.labelBuy.Size = new Size(85, 13);
            this.labelBuy.TabIndex = 3;
            this.labelBuy.Text = "Buy Full Version:";
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(594, 372);
            base.Controls.Add(this.labelBuy);
            base.Controls.Add(this.linkLabelBuy);
            base.Controls.Add(this.panel1);
            base.Controls.Add(this.pictureBox1);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.Icon = (Icon)manager.GetObject("$this.Icon");
            base.KeyPreview = true;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FormDemoNotice";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "AudioSpy Notice";
            base.Load += new EventHandler(this.FormDemoNotice_Load);
            base.KeyDown += new KeyEventHandler(this.FormDemoNotice_KeyDown);
            ((ISupportInitialize)this.pictureBox1).EndInit();
            this.panel1.ResumeLayout(false);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void linkLabelBuy_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Any exception from opening the link is discarded, so a failed open leaves the
                // dialog running.
                Form1.followLink(this.linkLabelBuy.Text);
            }
            catch
            {
            }
        }
    }
}
