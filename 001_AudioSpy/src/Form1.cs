using System;
using System.IO;
using System.Text;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Diagnostics;
using System.Windows.Forms;
using System.Collections.Generic;

using System.Net;
using System.Xml;

using LogFile;
using GlacialComponents.Controls.GlacialListView;
using GlacialComponents.Controls.GLVCommon;

namespace AudioSpy
{
    public partial class Form1 : Form
    {
        private struct messageStruct
        {
            public uint id;
            public string message;

            public messageStruct(uint id, string message)
            {
                this.id = id;
                this.message = message;
            }
        }

        public class xmlHelp
        {
            public static string readValueForNextStringElement(XmlReader rd, string name)
            {
                while (!rd.EOF && rd.Name != name) rd.Read();
                if (rd.Name == name)
                {
                    rd.Read();
                    if (rd.HasValue)
                    {
                        return rd.Value;
                    }
                }
                return null;
            }

            public static string readValueForNextStringElement(XmlReader rd, string name, XmlNodeType type)
            {
                while (!rd.EOF && (rd.Name != name || rd.NodeType != type)) rd.Read();
                if (rd.Name == name)
                {
                    rd.Read();
                    if (rd.HasValue)
                    {
                        return rd.Value;
                    }
                }
                return null;
            }

            public static bool readNextStringElement(XmlReader rd, string name)
            {
                while (!rd.EOF && rd.Name != name) rd.Read();
                if (rd.Name == name)
                {
                    return true;
                }
                return false;
            }

            public static bool readNextStringElement(XmlReader rd, string name, XmlNodeType type)
            {
                while (!rd.EOF && (rd.Name != name || rd.NodeType != type)) rd.Read();
                if (rd.Name == name)
                {
                    return true;
                }
                return false;
            }
        }
        
        private delegate void glvItemRemove(GLVItem item);
        private delegate void setProcessDemoStop(GLVItem item);
        private delegate void writeTextTotbMessages(string message);

        private AudioSpyLib.FCallBackMessage messages;
        private AudioSpyLib.FCallBackDataBuffer data;
        private writeTextTotbMessages writeTotbMessages;
        private setProcessDemoStop setDemoStop;

        private List<messageStruct> messagesList = new List<messageStruct>();
        
        public static bool demo = true;

        public Form1()
        {
            InitializeComponent();
            glvProcesses.Columns["ColumnRec"].EmbeddedControlTemplateType = typeof(System.Windows.Forms.Button);
            glvProcesses.Columns["ColumnStop"].EmbeddedControlTemplateType = typeof(System.Windows.Forms.Button);
            glvProcesses.Columns["ColumnPlay"].EmbeddedControlTemplateType = typeof(System.Windows.Forms.Button);

            messages = new AudioSpyLib.FCallBackMessage(getMessages);
            data = new AudioSpyLib.FCallBackDataBuffer(getData);

            Settings.readConfigurationFile();
            Settings.refreshProcessesListTimer.Tick += new EventHandler(refreshProcessesListTimer_Tick);
            Settings.refreshAutoCaptureTimer.Interval = 1000;
            Settings.refreshAutoCaptureTimer.Tick += new EventHandler(refreshAutoCaptureTimer_Tick);
            if (Settings.autoCaptureOn())
            {
                Settings.refreshAutoCaptureTimer.Start();
            }
            bwMessages.RunWorkerAsync();
            testDemo();
        }

        private void testDemo()
        {
            try
            {
                Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\AudioSpy");
                if (rk.GetValue("Key") != null && rk.GetValue("Name") != null)
                {
                    string key = rk.GetValue("Key").ToString().Trim();
                    string name = rk.GetValue("Name").ToString().Trim();

                    if (key.Length > 0)
                    {
                        key = decryptSerial(key, name);
                        string validity, type, message;
                        demo = isDemo(key, out validity, out type, out message);
                        rk.SetValue("Validity", validity);
                        rk.SetValue("Type", type);
                        rk.SetValue("Message", message);
                    }
                }
                rk.Close();
            }
            catch
            {
                demo = true;
            }
        }

        public static bool isDemo(string key, out string validity, out string type, out string message)
        {
            WebResponse response = null;
            bool result_demo = true;
            validity = "";
            type = "";
            message = "";

            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://vendor.example/lic.php?serial=" + key);

                response = request.GetResponse();
                using (XmlReader reader = XmlReader.Create(response.GetResponseStream()))
                {
                    if (xmlHelp.readValueForNextStringElement(reader, "result").ToLower() == "ok")
                    {
                        result_demo = false;
                    }
                    else
                    {
                        result_demo = true;
                    }
                    validity = xmlHelp.readValueForNextStringElement(reader, "validity");
                    type = xmlHelp.readValueForNextStringElement(reader, "type");
                    message = xmlHelp.readValueForNextStringElement(reader, "message");
                    reader.Close();
                }
                response.Close();
            }
            catch
            {
                if (response != null)
                {
                    response.Close();
                }
                result_demo = true;
            }
            return result_demo;
        }

        private static string encryptSerial(string key, string name)
        {
            if (key != null && key != "")
            {
                byte[] ASCIIValues = Encoding.Unicode.GetBytes(key);

                System.Security.Cryptography.DESCryptoServiceProvider cryptoProvider = new System.Security.Cryptography.DESCryptoServiceProvider();
                cryptoProvider.Padding = System.Security.Cryptography.PaddingMode.Zeros;
                if (name == null || name == "")
                {
                    name = "New Name";
                }

                while (name.Length < 8)
                {
                    name += name;
                }
                name = name.Substring(0, 8);
                cryptoProvider.Key = Encoding.Unicode.GetBytes(name.Substring(0, 4));
                cryptoProvider.IV = Encoding.Unicode.GetBytes(name.Substring(4, 4));

                return getStringFromBytes(cryptoProvider.CreateEncryptor().TransformFinalBlock(ASCIIValues, 0, ASCIIValues.Length));
            }
            return null;
        }

        private static string decryptSerial(string key, string name)
        {
            if (key != null && key != "")
            {
                byte[] ASCIIValues = getBytesFromString(key);

                System.Security.Cryptography.DESCryptoServiceProvider cryptoProvider = new System.Security.Cryptography.DESCryptoServiceProvider();
                cryptoProvider.Padding = System.Security.Cryptography.PaddingMode.Zeros;
                if (name == null || name == "")
                {
                    name = "New Name";
                }

                while (name.Length < 8)
                {
                    name += name;
                }
                name = name.Substring(0, 8);
                cryptoProvider.Key = Encoding.Unicode.GetBytes(name.Substring(0, 4));
                cryptoProvider.IV = Encoding.Unicode.GetBytes(name.Substring(4, 4));

                string d = Encoding.Unicode.GetString(cryptoProvider.CreateDecryptor().TransformFinalBlock(ASCIIValues, 0, ASCIIValues.Length));
                return d.Split(Char.Parse("\0"))[0];
            }
            return null;
        }

        private static byte[] getBytesFromString(string s)
        {
            string[] sNums = s.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
            byte[] b = new byte[sNums.Length];

            for (int i = 0; i < sNums.Length; i++)
            {
                b[i] = (byte)Convert.ToInt32(sNums[i]);
            }
            return b;
        }

        private static string getStringFromBytes(byte[] b)
        {
            string result = "";
            foreach (int x in b)
            {
                result += x + " ";
            }
            return result;
        }

        private void refreshAutoCaptureTimer_Tick(object sender, EventArgs e)
        {
            for (int i = 0; i < Settings.autoCaptureList.Count; i++)
            {
                if (Settings.autoCaptureList[i].autoCapture)
                {
                    try
                    {
                        GLVItem item = glvProcesses.Items.Find(Settings.autoCaptureList[i].process);
                        if (item == null)
                        {
                            refreshProcessesList();
                            item = glvProcesses.Items.Find(Settings.autoCaptureList[i].process);
                        }
                        if (item != null)
                        {
                            if (Settings.autoCaptureList[i].autoCaptureDone && AudioSpyLib.audioProcess.processExists(Settings.autoCaptureList[i].process))
                            {
                                if (item.Tag != null && !((AudioSpyLib.audioProcess)item.Tag).recording && !((AudioSpyLib.audioProcess)item.Tag).playing)
                                {
                                    if (((Button)item.SubItems[glvProcesses.Columns.GetColumnIndex("ColumnRec")].Control).Enabled)
                                    {
                                        ((Button)item.SubItems[glvProcesses.Columns.GetColumnIndex("ColumnRec")].Control).PerformClick();

                                        Settings.autoCaptureProcess a = Settings.autoCaptureList[i];
                                        a.autoCaptureDone = false;
                                        Settings.autoCaptureList[i] = a;
                                    }
                                }
                            }
                            else if (!Settings.autoCaptureList[i].autoCaptureDone && !AudioSpyLib.audioProcess.processExists(Settings.autoCaptureList[i].process))
                            {
                                Settings.autoCaptureProcess a = Settings.autoCaptureList[i];
                                a.autoCaptureDone = true;
                                Settings.autoCaptureList[i] = a;
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }

        private void refreshProcessesListTimer_Tick(object sender, EventArgs e)
        {
            refreshProcessesList();
        }

        private void Form1_Shown(object sender, EventArgs e)
        {
            try
            {
                if (audioDriver.testAudioDriver.testDriver() && audioDriver.testAudioDriver.isDriverRunning())
                {
                    refreshProcessesList();
                }
                else if (File.Exists(Application.StartupPath + "\\Install AudioSpy Driver\\inst.exe") && File.Exists(Application.StartupPath + "\\Install AudioSpy Driver\\AudioSpy.sys"))
                {
                    System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo();
                    info.FileName = Application.StartupPath + "\\Install AudioSpy Driver\\inst.exe";
                    info.Arguments = Application.StartupPath + "\\Install AudioSpy Driver\\AudioSpy.sys";
                    System.Diagnostics.Process p = System.Diagnostics.Process.Start(info);

                    while (!p.HasExited) ;
                    if (audioDriver.testAudioDriver.testDriver() && audioDriver.testAudioDriver.isDriverRunning())
                    {
                        refreshProcessesList();
                    }
                }
                else
                {
                    MessageBox.Show("Can not autoinstall driver!" + Environment.NewLine + "Try installing driver manually with installAudioDriver.exe (found in application folder)", "AudioSpy Driver Not Installed!");
                }
            }
            catch (Exception ex)
            {
                writeMessage(ex);
            }
            Application.DoEvents();

            if (demo)
            {
                FormDemoNotice fdn = new FormDemoNotice();
                fdn.Owner = this;
                fdn.ShowDialog();
            }
        }

        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            refreshProcessesList();
        }

        private bool processFound(GLVItem item)
        {
            List<AudioSpyLib.audioProcess> ap = AudioSpyLib.getProcesses(Process.GetCurrentProcess().Id);
            if (item.Tag != null && item.Tag.GetType() == typeof(AudioSpyLib.audioProcess))
            {
                AudioSpyLib.audioProcess ap1 = (AudioSpyLib.audioProcess)item.Tag;
                foreach (AudioSpyLib.audioProcess ap2 in ap)
                {
                    if (ap1.id == ap2.id && ap1.name == ap2.name)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private void doItemNotFound(GLVItem item)
        {
            AudioSpyLib.audioProcess ap = (AudioSpyLib.audioProcess)item.Tag;

            item.BackColor = Color.WhiteSmoke;
            item.ForeColor = Color.DimGray;

            item.SubItems[0].Image = imageListProcesses.Images["mute"];

            try
            {
                ((Button)item.SubItems[glvProcesses.Columns.GetColumnIndex("ColumnRec")].Control).Enabled = false;
                
                if (ap.recording)
                {
                    AudioSpyLib.stopCapture(ap.id, messages, ref ap);
                    item.Tag = ap;
                }
                if (!ap.playing)
                {
                    ((Button)item.SubItems[glvProcesses.Columns.GetColumnIndex("ColumnStop")].Control).Enabled = false;
                }
            }
            catch
            {
            }
            glvProcesses.Refresh();
        }

        private void refreshProcessesList()
        {
            try
            {
                List<AudioSpyLib.audioProcess> ap = AudioSpyLib.getProcesses(Process.GetCurrentProcess().Id);

                foreach (GLVItem item in glvProcesses.Items)
                {
                    if (item.Tag != null && item.Tag.GetType() == typeof(AudioSpyLib.audioProcess))
                    {
                        AudioSpyLib.audioProcess ap1 = (AudioSpyLib.audioProcess)item.Tag;
                        bool found = false;

                        foreach (AudioSpyLib.audioProcess ap2 in ap)
                        {
                            if (ap1.id == ap2.id && ap1.name == ap2.name)
                            {
                                item.SubItems[glvProcesses.Columns.GetColumnIndex("ColumnProcess")].Tag = ap1.details;
                                item.SubItems[0].Image = Icon.ExtractAssociatedIcon(ap1.processPath).ToBitmap();
                                item.BackColor = Color.Transparent;
                                item.ForeColor = Color.Black;
                                found = true;

                                ap.Remove(ap2);
                                try
                                {
                                    if (!ap1.playing && !ap1.recording)
                                    {
                                        ((Button)item.SubItems[glvProcesses.Columns.GetColumnIndex("ColumnRec")].Control).Enabled = true;
                                    }
                                }
                                catch
                                {
                                }
                                break;
                            }
                        }
                        if (!found)
                        {
                            doItemNotFound(item);
                        }
                    }
                    else
                    {
                        LogFileClass.writeRTextBox("Process info lost for " + item.SubItems[glvProcesses.Columns.GetColumnIndex("ColumnProcess")].Text, richTextBoxMessages);
                        glvProcesses.Items.Remove(item);
                    }
                }
                foreach (AudioSpyLib.audioProcess ap1 in ap)
                {
                    GLVItem item = new GLVItem();
                    item.BackColor = Color.Transparent;
                    item.ForeColor = Color.Black;
                    item.SubItems[0].Image = Icon.ExtractAssociatedIcon(ap1.processPath).ToBitmap();
                    item.SubItems.Add(new GLVSubItem());
                    item.SubItems.Add(new GLVSubItem("Rec"));
                    item.SubItems.Add(new GLVSubItem("Stop"));
                    item.SubItems.Add(new GLVSubItem("Play"));

                    item.SubItems[0].Text = ap1.name;
                    item.SubItems[0].Tag = ap1.details;

                    AudioSpyLib.audioProcess app = ap1;
                    app.time.Tag = item;
                    app.time.Tick += new EventHandler(time_Tick);
                    app.mp.MediaEnded += new EventHandler(mp_MediaEnded);
                    app.process.EnableRaisingEvents = true;
                    app.process.Exited += new EventHandler(process_Exited);
                    item.Tag = app;
                    glvProcesses.Items.Add(item);
                }
            }
            catch (Exception e)
            {
                LogFileClass.writeLogFile(e, "Get Processes");
                LogFileClass.writeRTextBox(e.Message, richTextBoxMessages);
            }
            glvProcesses.Refresh();
        }

        private GLVItem getItemByProcess(Process p)
        {
            foreach (GLVItem item in glvProcesses.Items)
            {
                if (((AudioSpyLib.audioProcess)item.Tag).process == p)
                {
                    return item;
                }
            }
            return null;
        }

        private GLVItem getItemById(uint id)
        {
            foreach (GLVItem item in glvProcesses.Items)
            {
                if (item.Tag != null && ((AudioSpyLib.audioProcess)item.Tag).id == id)
                {
                    return item;
                }
            }
            return null;
        }

        private GLVItem getItemByControl(string column, Control c)
        {
            foreach (GLVItem item in glvProcesses.Items)
            {
                if (item.SubItems[glvProcesses.Columns.GetColumnIndex(column)].Control == c)
                {
                    return item;
                }
            }
            return null;
        }

        private void removeGLVItem(GLVItem item)
        {
            try
            {
                if (((AudioSpyLib.audioProcess)item.Tag).capturePath != "") return;
                glvProcesses.Items.Remove(item);
                glvProcesses.Refresh();
            }
            catch (Exception e)
            {
                writeMessage(e);
            }
        }

        private void process_Exited(object sender, EventArgs e)
        {
            if (glvProcesses.InvokeRequired)
            {
                glvItemRemove del = new glvItemRemove(removeGLVItem);
                glvProcesses.Invoke(del, new object[] { getItemByProcess((Process)sender) });
            }
            else
            {
                removeGLVItem(getItemByProcess((Process)sender));
            }
        }

        private void mp_MediaEnded(object sender, EventArgs e)
        {
            foreach (GLVItem item in glvProcesses.Items)
            {
                if (item.Tag != null && ((AudioSpyLib.audioProcess)item.Tag).mp == sender)
                {
                    ((Button)item.SubItems[glvProcesses.Columns.GetColumnIndex("ColumnStop")].Control).PerformClick();
                    break;
                }
            }
        }

        private void time_Tick(object sender, EventArgs e)
        {
            try
            {
                System.Windows.Forms.Timer t = (System.Windows.Forms.Timer)sender;
                GLVItem item = (GLVItem)t.Tag;
                string _time = item.SubItems[glvProcesses.Columns.GetColumnIndex("ColumnTime")].Text;
                if (_time == "") item.SubItems[glvProcesses.Columns.GetColumnIndex("ColumnTime")].Text = System.TimeSpan.FromSeconds(1).ToString();
                else item.SubItems[glvProcesses.Columns.GetColumnIndex("ColumnTime")].Text = TimeSpan.Parse(_time).Add(System.TimeSpan.FromSeconds(1)).ToString();

                if (demo && _time != "" && TimeSpan.Parse(_time).Add(System.TimeSpan.FromSeconds(1)).Minutes == 1)
                {
                    AudioSpyLib.audioProcess ap = (AudioSpyLib.audioProcess)item.Tag;
                    LogFileClass.writeRTextBox("Demo capture (1 minute) stopped for " + ap.name, richTextBoxMessages);
                    AudioSpyLib.stopCapture(ap.id, messages, ref ap);
                    item.Tag = ap;
                    t.Stop();
                }
            }
            catch
            {
            }
        }

        private void glvProcesses_Resize(object sender, EventArgs e)
        {
            int w = 0;
            foreach (GLVColumn c in glvProcesses.Columns)
            {
                w += c.Width + 2;
            }
            if (glvProcesses.Width > w)
            {
                glvProcesses.Columns[0].Width += glvProcesses.Width - w;
            }
            else
                if (glvProcesses.Width < w)
                {
                    glvProcesses.Columns[0].Width -= w - glvProcesses.Width;
                }
        }

        private void glvProcesses_ControlAdded(object sender, ControlEventArgs e)
        {
            if (e.Control.GetType() == typeof(Button))
            {
                Button b = (Button)e.Control;
                b.EnabledChanged += new EventHandler(b_EnabledChanged);
                if (b.Text == "Rec")
                {
                    b.Tag = "record";
                    b.Image = imageListButtons32.Images["record"];
                    b.Click += new EventHandler(rec_Click);
                    b.Enabled = true;
                }
                else
                    if (b.Text == "Stop")
                    {
                        b.Tag = "stop";
                        b.Image = imageListButtons32.Images["stop"];
                        b.Click += new EventHandler(stop_Click);
                        b.Enabled = false;
                    }
                    else
                        if (b.Text == "Play")
                        {
                            b.Tag = "play";
                            b.Image = imageListButtons32.Images["play"];
                            b.Click += new EventHandler(play_Click);
                            b.Enabled = false;
                        }
                b.Text = "";
            }
        }

        private void b_EnabledChanged(object sender, EventArgs e)
        {
            try
            {
                Button b = (Button)sender;
            }
            catch
            {
            }
        }

        private string textOnPoz(int poz, AudioSpyLib.audioProcess ap)
        {
            if (Settings.file_process.poz == poz)
            {
                return "_" + ap.name;
            }
            else if (Settings.file_date.poz == poz)
            {
                return "_" + DateTime.Now.ToString("dd.MM.yyyy");
            }
            else if (Settings.file_time.poz == poz)
            {
                DateTime dt = DateTime.Now;
                return "_" + dt.ToString("HH") + "h" + dt.ToString("mm") + "min";
            }
            return null;
        }

        private string getFileFullPath(AudioSpyLib.audioProcess ap)
        {
            string file = Settings.saveToDirectory + "\\";
            string filename = null;
            string ending = "";
            
            if (Settings.file_counter.poz != 1)
            {
                try { filename = textOnPoz(1, ap).Substring(1); }
                catch { }
                if (Settings.file_counter.poz != 2)
                {
                    if (filename == null)
                    {
                        try { filename = textOnPoz(2, ap).Substring(1); }
                        catch { }
                    }
                    else
                    {
                        filename += textOnPoz(2, ap);
                    }
                    if (Settings.file_counter.poz != 3)
                    {
                        if (filename == null)
                        {
                            try { filename = textOnPoz(3, ap).Substring(1); }
                            catch { }
                        }
                        else
                        {
                            filename += textOnPoz(3, ap);
                        }
                    }
                    else
                    {
                        ending += textOnPoz(4, ap);
                    }
                }
                else
                {
                    ending += textOnPoz(3, ap) + textOnPoz(4, ap);
                }
            }
            else
            {
                ending += textOnPoz(2, ap) + textOnPoz(3, ap) + textOnPoz(4, ap);
            }
            ending += ".wav";
            string fullpath = file + filename;

            if (filename == null)
            {
                int count = 1;
                fullpath += count + ending;

                while (File.Exists(fullpath))
                {
                    fullpath = file + (count++) + ending;
                }
            }
            else
            {
                int count = 1;
                fullpath += ending;

                while (File.Exists(fullpath))
                {
                    fullpath = file + filename + (Settings.file_counter.poz != 1 ? "_" : "") + (count++) + ending;
                }
            }
            return fullpath;
        }

        private void rec_Click(object sender, EventArgs e)
        {
            Button b = (Button)sender;

            try
            {
                AudioSpyLib.audioProcess ap = default(AudioSpyLib.audioProcess);
                foreach (GLVItem item in glvProcesses.Items)
                {
                    if (item.SubItems[glvProcesses.Columns.GetColumnIndex("ColumnRec")].Control == b)
                    {
                        ap = (AudioSpyLib.audioProcess)item.Tag;
                        if (processFound(item))
                        {
                            if (Process.GetProcessById((int)ap.id) != null && Process.GetProcessById((int)ap.id).MainModule.ModuleName == ap.name)
                            {
                                b.Enabled = false;
                                item.SubItems[glvProcesses.Columns.GetColumnIndex("ColumnTime")].Text = "";
                                item.SubItems[glvProcesses.Columns.GetColumnIndex("ColumnStop")].Control.Enabled = true;
                                item.SubItems[glvProcesses.Columns.GetColumnIndex("ColumnPlay")].Control.Enabled = false;

                                ap.capturePath = getFileFullPath(ap);
                                ap.recording = true;

                                glvProcesses.SelectedItems.Clear();
                                item.Selected = true;
                                AudioSpyLib.StartCapture(ap.id, ap.capturePath, messages, data);

                                ap.time.Start();
                                LogFileClass.writeRTextBox("Start Capture for Process " + ap.name, richTextBoxMessages);
                                item.Tag = ap;
                            }
                            else
                            {
                                LogFileClass.writeRTextBox("Process " + ap.name + " Stopped! Can't start capture!", richTextBoxMessages);
                            }
                        }
                        else
                        {
                            doItemNotFound(item);
                        }
                        break;
                    }
                }
            }
            catch (Exception exc)
            {
                LogFileClass.writeRTextBox(exc.Message, "Record Error", richTextBoxMessages);
            }
        }

        private void stop_Click(object sender, EventArgs e)
        {
            Button b = (Button)sender;

            try
            {
                GLVItem item = getItemByControl("ColumnStop", b);
                AudioSpyLib.audioProcess ap = (AudioSpyLib.audioProcess)item.Tag;

                if (ap.recording)
                {
                    AudioSpyLib.stopCapture(ap.id, messages, ref ap);
                }
                if (ap.playing)
                {
                    timerPlaying.Stop();
                    Application.DoEvents();
                    b.Enabled = false;
                    item.SubItems[glvProcesses.Columns.GetColumnIndex("ColumnPlay")].Control.Enabled = true;
                    if (ap.processExists())
                    {
                        item.SubItems[glvProcesses.Columns.GetColumnIndex("ColumnRec")].Control.Enabled = true;
                    }
                    ap.stopSound();
                }
                glvProcesses.SelectedItems.Clear();
                item.Selected = true;

                item.Tag = ap;
            }
            catch (Exception exc)
            {
                LogFileClass.writeRTextBox(exc.Message, "Stop Error", richTextBoxMessages);
            }
        }

        private void play_Click(object sender, EventArgs e)
        {
            Button b = (Button)sender;

            try
            {
                if (trackBarPlaying.Tag != null && trackBarPlaying.Tag.GetType() == typeof(GLVItem))
                {
                    Button button = (Button)((GLVItem)trackBarPlaying.Tag).SubItems[glvProcesses.Columns.GetColumnIndex("ColumnStop")].Control;
                    button.PerformClick();
                }
                GLVItem item = getItemByControl("ColumnPlay", b);
                AudioSpyLib.audioProcess ap = (AudioSpyLib.audioProcess)item.Tag;

                b.Enabled = false;
                item.SubItems[glvProcesses.Columns.GetColumnIndex("ColumnStop")].Control.Enabled = true;
                item.SubItems[glvProcesses.Columns.GetColumnIndex("ColumnRec")].Control.Enabled = false;
                glvProcesses.SelectedItems.Clear();
                item.Selected = true;

                try
                {
                    if (ap.playSound())
                    {
                        trackBarPlaying.Tag = item;
                        trackBarPlaying.Value = 0;
                        timerPlaying.Start();
                    }
                }
                catch (Exception exc)
                {
                    LogFileClass.writeRTextBox(exc.Message, "Play Error", richTextBoxMessages);
                }
                item.Tag = ap;
            }
            catch (Exception exc)
            {
                LogFileClass.writeRTextBox(exc.Message, "Play Error", richTextBoxMessages);
            }
        }

        private void timerPlaying_Tick(object sender, EventArgs e)
        {
            trackBarPlaying.Maximum = 1000;
            try
            {
                System.Windows.Duration duration = ((AudioSpyLib.audioProcess)((GLVItem)trackBarPlaying.Tag).Tag).mp.NaturalDuration;
                TimeSpan ts = duration.TimeSpan;

                int totalMilliseconds = (int)ts.TotalMilliseconds;
                int currentMilliseconds = (int)((AudioSpyLib.audioProcess)((GLVItem)trackBarPlaying.Tag).Tag).mp.Position.TotalMilliseconds;

                if (totalMilliseconds == 0) return;

                try
                {
                    trackBarPlaying.Value = currentMilliseconds * trackBarPlaying.Maximum / totalMilliseconds;
                }
                catch
                {
                }
                trackBarPlaying.PerformLayout();

            }
            catch
            {
            }
        }

        private void writeMessage(string message)
        {
            LogFileClass.writeRTextBox(message, richTextBoxMessages);
        }
        private void writeMessage(Exception ex)
        {
            LogFileClass.writeRTextBox(ex.Message, ex.GetType().Name, richTextBoxMessages);
        }

        private void bwMessages_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            while (messagesList.Count > 0 && !bwMessages.CancellationPending)
            {
                if (messagesList[0].message.ToLower().Contains("done") && getItemById(messagesList[0].id) != null)
                {
                    GLVItem item = getItemById(messagesList[0].id);
                    ((AudioSpyLib.audioProcess)item.Tag).time.Stop();
                    glvProcesses.Invoke(setDemoStop = new setProcessDemoStop(setStop), new object[] { item });
                    for (int i = 0; i < Settings.autoCaptureList.Count; i++)
                    {
                        if (Settings.autoCaptureList[i].process == item.Text && !AudioSpyLib.audioProcess.processExists(Settings.autoCaptureList[i].process))
                        {
                            Settings.autoCaptureProcess a = Settings.autoCaptureList[i];
                            a.autoCaptureDone = true;
                            Settings.autoCaptureList[i] = a;
                            break;
                        }
                    }
                }

                if (!richTextBoxMessages.InvokeRequired)
                {
                    LogFileClass.writeRTextBox(messagesList[0].message, richTextBoxMessages);
                }
                else
                {
                    richTextBoxMessages.Invoke(writeTotbMessages = new writeTextTotbMessages(writeMessage), new object[] { messagesList[0].message });
                }
                lock (messagesList) messagesList.RemoveAt(0);
            }
        }

        private void getMessages(uint id, string message)
        {
            lock (messagesList)
            {
                messagesList.Add(new messageStruct(id, message));
                if (!bwMessages.IsBusy) bwMessages.RunWorkerAsync();
            }
        }

        private void setTime(GLVItem item, string time)
        {
            try
            {
                item.SubItems[glvProcesses.Columns.GetColumnIndex("ColumnTime")].Text = time;
            }
            catch
            {
            }
        }

        private void setStop(GLVItem item)
        {
            try
            {
                if (!processFound(item))
                {
                    doItemNotFound(item);
                }
                ((Button)item.SubItems[glvProcesses.Columns.GetColumnIndex("ColumnRec")].Control).Enabled = true;
                ((Button)item.SubItems[glvProcesses.Columns.GetColumnIndex("ColumnStop")].Control).Enabled = false;
                ((Button)item.SubItems[glvProcesses.Columns.GetColumnIndex("ColumnPlay")].Control).Enabled = true;
            }
            catch
            {
            }
        }

        private void getData(uint id, string data, uint sec)
        {
        }

        private void settingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormSettings fs = new FormSettings();
            fs.Owner = this;
            fs.ShowDialog();
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void autoCaptureToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormAutoCapture fac = new FormAutoCapture();
            fac.Owner = this;
            fac.ShowDialog();
        }

        private void toolStripButtonView_Click(object sender, EventArgs e)
        {
            if (glvProcesses.SelectedItems.Count == 1)
            {
                try
                {
                    AudioSpyLib.audioProcess ap = (AudioSpyLib.audioProcess)glvProcesses.SelectedItems[0].Tag;
                    AudioSpyLib.goToProcess(ap);
                }
                catch (Exception ex)
                {
                    LogFileClass.writeLogFile(ex, "View Process");
                }
            }
        }

        private void cmsProcesses_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (glvProcesses.SelectedItems.Count == 1)
            {
                viewProcessToolStripMenuItem.Enabled = true;
                if (!processFound(glvProcesses.SelectedItems[0]))
                {
                    deleteSelectedToolStripMenuItem.Enabled = true;
                }
                else
                {
                    deleteSelectedToolStripMenuItem.Enabled = false;
                }
            }
            else
            {
                viewProcessToolStripMenuItem.Enabled = false;
            }
        }

        private void deleteSelectedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (glvProcesses.SelectedItems.Count == 1)
            {
                if (!processFound(glvProcesses.SelectedItems[0]))
                {
                    glvProcesses.Items.Remove(glvProcesses.SelectedItems[0]);
                    glvProcesses.Refresh();
                }
            }
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            Settings.refreshProcessesListTimer.Stop();
            Settings.refreshAutoCaptureTimer.Stop();
            bwMessages.CancelAsync();

            if (demo)
            {
                FormDemoNotice fdn = new FormDemoNotice();
                fdn.Owner = this;
                fdn.ShowDialog();
            }
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormAbout fa = new FormAbout();
            fa.Owner = this;
            fa.ShowDialog();
        }

        public static void followLink(string link)
        {
            ProcessStartInfo pi = new ProcessStartInfo(link);
            pi.CreateNoWindow = true;
            Process.Start(pi);
        }

        private void buyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (File.Exists(Application.StartupPath + "\\Buy link.txt"))
            {
                try
                {
                    followLink(File.ReadAllText(Application.StartupPath + "\\Buy link.txt"));
                }
                catch
                {
                    try
                    {
                        followLink("http://vendor.example");
                    }
                    catch
                    {
                    }
                }
            }
            else
            {
                try
                {
                    followLink("http://vendor.example");
                }
                catch
                {
                }
            }
        }

        private void registerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormRegister fr = new FormRegister();
            fr.Owner = this;
            if (fr.ShowDialog() == DialogResult.OK)
            {
                if (!fr.demo)
                {
                    Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\AudioSpy");
                    if (fr.name == null || fr.name == "")
                    {
                        fr.name = "New Name";
                    }
                    rk.SetValue("Name", fr.name);
                    try
                    {
                        rk.SetValue("Key", encryptSerial(fr.key, fr.name));
                    }
                    catch
                    {
                    }
                    try
                    {
                        rk.SetValue("Validity", fr.validity);
                    }
                    catch
                    {
                    }
                    try
                    {
                        rk.SetValue("Type", fr.type);
                    }
                    catch
                    {
                    }
                    try
                    {
                        rk.SetValue("Message", fr.message);
                    }
                    catch
                    {
                    }
                    rk.Close();
                    writeMessage("Registration Succeeded");
                }
                else writeMessage("Registration Failed");
            }
        }

        private void Form1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                Close();
            }
        }
    }
}
