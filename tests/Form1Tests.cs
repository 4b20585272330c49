using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using AudioSpy;
using Microsoft.Win32;
using GlacialComponents.Controls.GlacialListView;
using Xunit;

public class Form1Tests : Ui
{
    /// <summary>Clicks the toolbar's Refresh and gives the row of the tone that plays.</summary>
    private static GLVItem Refresh(Form1 form)
    {
        Get<ToolStripButton>(form, "toolStripButtonRefresh").PerformClick();
        // Row gives null when no such row is listed. The row called pacat carries the id of the
        // process that Play returns.
        return Row(form, "pacat");
    }

    /// <summary>Refreshes the list while a tone plays and records it with Rec and Stop.</summary>
    private static GLVItem Record(Form1 form, int milliseconds)
    {
        GLVItem item = Refresh(form);
        // Button 2 is Rec and 3 is Stop; the tests use 4 for Play.
        Button(item, 2).PerformClick();
        // A condition that is never true makes Pump just keep the window running for the given
        // milliseconds.
        Pump(() => false, milliseconds);
        Button(item, 3).PerformClick();
        // "Capture done" is written only after the WAV header has been rewritten with the final
        // length, so the file is complete from here on.
        Assert.True(Pump(() => Messages(form).Contains("Capture done")));
        return item;
    }

    [Fact]
    public void StartReadsTheDefaultSettingsAndShowsTheDemoNotice()
    {
        Form1 form = NewForm1();
        var dialogs = Dialogs(form.Show, dialog => dialog.Close());

        Assert.IsType<FormDemoNotice>(Assert.Single(dialogs));
        // Compared as text: the stored directory is joined with a backslash.
        Assert.Equal(Startup + "\\Capture", Settings.saveToDirectory);
        Assert.True(Directory.Exists(Path.Combine(Startup, "Capture")));
        Assert.True(Settings.refreshProcessesListTimer.Enabled);
        // This is the default of 60 seconds of auto refresh, times 1000 ms.
        Assert.Equal(60000, Settings.refreshProcessesListTimer.Interval);
    }

    [Fact]
    public void RefreshListsAPlayingProcessUntilItExits()
    {
        Form1 form = Start();
        Process paplay = Play(2);

        Get<ToolStripMenuItem>(form, "refreshListToolStripMenuItem").PerformClick();
        GLVItem item = Row(form, "pacat");
        Assert.NotNull(item);
        Assert.Equal((uint)paplay.Id, ((AudioSpyLib.audioProcess)item.Tag).id);
        Assert.True(Button(item, 2).Enabled);

        // No stop is sent: the row has to go once the player exits on its own.
        Assert.True(Pump(() => Row(form, "pacat") == null));
    }

    [Fact]
    public void RecordWritesTheProcessSoundIntoANamedWavFile()
    {
        Form1 form = Start();
        Play(4);
        GLVItem item = Refresh(form);
        // With the default order (process 1, date 2, time 3, counter 4) and no such file yet, the
        // name is pacat_dd.MM.yyyy_HHhmmmin.wav, with no counter.
        string expected = Startup + "\\Capture\\pacat_" + DateTime.Now.ToString("dd.MM.yyyy") + "_" + DateTime.Now.ToString("HH") + "h" + DateTime.Now.ToString("mm") + "min.wav";

        Button(item, 2).PerformClick();

        Assert.Contains("Start Capture for Process pacat", Messages(form));
        Assert.Equal(expected, ((AudioSpyLib.audioProcess)item.Tag).capturePath);
        Assert.False(Button(item, 2).Enabled);
        Assert.True(Button(item, 3).Enabled);
        // The second column shows the time recorded so far as HH:mm:ss.
        Assert.True(Pump(() => item.SubItems[1].Text == "00:00:02"));
        Assert.True(File.Exists(expected));
        Button(item, 3).PerformClick();
    }

    [Fact]
    public void StopEndsTheCaptureWithAValidWavAndResetsTheButtons()
    {
        Form1 form = Start();
        Play(6);
        GLVItem item = Record(form, 3000);

        Assert.True(Pump(() => Button(item, 2).Enabled && Button(item, 4).Enabled && !Button(item, 3).Enabled), "buttons");
        Assert.False(((AudioSpyLib.audioProcess)item.Tag).recording);
        byte[] wav = File.ReadAllBytes(((AudioSpyLib.audioProcess)item.Tag).capturePath);
        // The header is 44 bytes (12 for RIFF, 24 for fmt, 8 for the data header), and offset 40
        // holds the data size. This size is only right if it was written when the capture stopped.
        Assert.Equal(wav.Length - 44, BitConverter.ToInt32(wav, 40));
        // Bytes that are not zero show that real sound was recorded, not only silence.
        Assert.True(wav.Skip(44).Any(b => b != 0), "sound");
    }

    [Fact]
    public void PlayMovesTheTrackBarAndStopsAtTheEnd()
    {
        Form1 form = Start();
        Play(6);
        GLVItem item = Record(form, 3000);
        TrackBar trackBar = Get<TrackBar>(form, "trackBarPlaying");

        Button(item, 4).PerformClick();

        Assert.True(((AudioSpyLib.audioProcess)item.Tag).playing);
        Assert.True(Pump(() => trackBar.Value > 0));
        // Playing turns false when the player raises MediaEnded at the end of the file.
        Assert.True(Pump(() => !((AudioSpyLib.audioProcess)item.Tag).playing));
        Assert.True(Button(item, 4).Enabled);
        Assert.False(Button(item, 3).Enabled);
    }

    [Fact]
    public void StartWithoutTheSoundServerSaysTheDriverIsNotInstalled()
    {
        // A socket that doesn't exist makes pactl fail to reach the server. The driver message
        // then comes before the demo notice.
        Environment.SetEnvironmentVariable("PULSE_SERVER", "unix:/nonexistent");
        try
        {
            Form1 form = NewForm1();
            var dialogs = Dialogs(form.Show, dialog => dialog.Close());

            Assert.Equal("AudioSpy Driver Not Installed!", dialogs[0].Text);
            Assert.IsType<FormDemoNotice>(dialogs[1]);
        }
        finally
        {
            // Cleared again so later tests reach the sound server.
            Environment.SetEnvironmentVariable("PULSE_SERVER", null);
        }
    }

    [Fact]
    public void SwitchToProcessRaisesAndFocusesItsWindow()
    {
        Form1 form = Start();
        Process paplay = Play(5);
        Form window = new Form();
        window.Text = "Window of paplay";
        window.Show();
        Pump(() => false, 500);
        string id = Run("xdotool", "search --name \"Window of paplay\"").Trim();
        // Gives the test window the player's id as _NET_WM_PID, so a window search by that process
        // id finds it.
        Run("xprop", "-id " + id + " -f _NET_WM_PID 32c -set _NET_WM_PID " + paplay.Id);
        // Focusing AudioSpy first means a focus change can only come from View.
        Run("xdotool", "search --onlyvisible --name \"^AudioSpy$\" windowfocus");
        Refresh(form).Selected = true;

        Get<ToolStripButton>(form, "toolStripButtonView").PerformClick();

        Assert.Equal(id, Run("xdotool", "getwindowfocus").Trim());
    }

    [Fact]
    public void DeleteSelectedRemovesARecordedProcessThatIsGone()
    {
        Form1 form = Start();
        Process paplay = Play(6);
        GLVItem item = Record(form, 3000);
        ToolStripMenuItem delete = Get<ToolStripMenuItem>(form, "deleteSelectedToolStripMenuItem");
        // Calls the menu's Opening handler directly. Delete stays disabled while the process still
        // runs.
        Call(form, "cmsProcesses_Opening", null, new CancelEventArgs());
        Assert.False(delete.Enabled);

        paplay.Kill();
        Pump(() => false, 1000);
        // Once the process is gone, a refresh keeps the same row and greys it; only then is Delete
        // Selected enabled.
        Assert.Same(item, Refresh(form));
        Assert.Equal(System.Drawing.Color.WhiteSmoke, item.BackColor);
        Call(form, "cmsProcesses_Opening", null, new CancelEventArgs());
        Assert.True(delete.Enabled);
        delete.PerformClick();

        Assert.Null(Row(form, "pacat"));
    }

    [Fact]
    public void TheDemoStopsACaptureAfterOneMinute()
    {
        Form1 form = Start();
        Play(5);
        GLVItem item = Refresh(form);
        Button(item, 2).PerformClick();
        AudioSpyLib.audioProcess ap = (AudioSpyLib.audioProcess)item.Tag;
        // Stopped so that only the single manual tick below counts. From 00:00:59, that one tick
        // reaches the one-minute demo limit.
        ap.time.Stop();
        item.SubItems[1].Text = "00:00:59";

        Call(form, "time_Tick", ap.time, EventArgs.Empty);

        Assert.Equal("00:01:00", item.SubItems[1].Text);
        Assert.Contains("Demo capture (1 minute) stopped for pacat", Messages(form));
        Assert.True(Pump(() => Messages(form).Contains("Capture done") && Button(item, 2).Enabled));
    }

    [Fact]
    public void TheTimeRunsOnTheRowOfTheInstanceThatRecords()
    {
        Form1 form = Start();
        Play(5);
        Play(5);
        GLVItem first = Refresh(form);
        // Two instances share the name, so this picks the row that Refresh did not return.
        GLVItem item = Get<GlacialListView>(form, "glvProcesses").Items.Cast<GLVItem>().Single(row => row != first && row.Text == "pacat");

        Button(item, 2).PerformClick();

        Assert.True(Pump(() => item.SubItems[1].Text == "00:00:02"));
        // The time column of the other instance stays empty.
        Assert.True(string.IsNullOrEmpty(first.SubItems[1].Text));
        Button(item, 3).PerformClick();
    }

    [Fact]
    public void MessagesFromSeveralThreadsAreEachWrittenOnce()
    {
        Form1 form = Start();
        foreach (int t in Enumerable.Range(0, 4))
        {
            new System.Threading.Thread(() =>
            {
                try
                {
                    // An exception ends that thread's loop quietly, and the count below then falls
                    // short.
                    for (int i = 0; i < 200; i++) Call(form, "getMessages", (uint)t, "Message " + t + "." + i);
                }
                catch (Exception)
                {
                }
            }).Start();
        }

        Func<string[]> written = () => Messages(form).Split('\n').Where(line => line.StartsWith("Message ")).ToArray();
        Assert.True(Pump(() => written().Length >= 800));
        // 4 threads × 200 messages = 800 different lines.
        Assert.Equal(800, written().Distinct().Count());
    }

    [Fact]
    public void RegisterWithAKeyTheServerDoesNotAcceptStoresNothing()
    {
        Form1 form = Start();
        // Passing false means no exception when the key is missing, so the test starts with no
        // stored key.
        Registry.CurrentUser.DeleteSubKeyTree("Software\\AudioSpy", false);

        Dialogs(Get<ToolStripMenuItem>(form, "registerToolStripMenuItem").PerformClick, dialog =>
        {
            Get<TextBox>(dialog, "textBoxName").Text = "Tester";
            Get<TextBox>(dialog, "textBoxKey").Text = "ABCD-1234";
            Get<Button>(dialog, "buttonRegister").PerformClick();
        });

        Assert.Contains("Registration Failed", Messages(form));
        RegistryKey key = Registry.CurrentUser.OpenSubKey("Software\\AudioSpy");
        // The key may not exist at all, or exist without a Key value.
        Assert.True(key == null || key.GetValue("Key") == null);
        Assert.True(Form1.demo);
    }

    [Fact]
    public void TheSerialIsStoredEncryptedAndReadBack()
    {
        string encrypted = (string)Call(typeof(Form1), "encryptSerial", "ABCD-1234-EFGH", "Tom");

        Assert.DoesNotContain("ABCD", encrypted);
        Assert.Equal("ABCD-1234-EFGH", Call(typeof(Form1), "decryptSerial", encrypted, "Tom"));
        // The serial is keyed by the name, so another name does not give it back.
        Assert.NotEqual("ABCD-1234-EFGH", Call(typeof(Form1), "decryptSerial", encrypted, "Another"));
        // Encrypting with a null name and decrypting with an empty one still gives the text back.
        Assert.Equal("XY", Call(typeof(Form1), "decryptSerial", Call(typeof(Form1), "encryptSerial", "XY", null), ""));
    }

    [Fact]
    public void BuyOpensTheLinkInBuyLinkTxt()
    {
        Form1 form = Start();
        string marker = Path.Combine(Startup, "bought");
        string script = Path.Combine(Startup, "buy.sh");
        File.Delete(marker);
        File.WriteAllText(script, "#!/bin/sh\ntouch '" + marker + "'\n");
        Run("chmod", "+x " + script);
        // Buy starts whatever this file names. The script makes the marker file, which proves it
        // ran.
        File.WriteAllText(Path.Combine(Startup, "Buy link.txt"), script);
        try
        {
            Get<ToolStripMenuItem>(form, "buyToolStripMenuItem").PerformClick();

            Assert.True(Pump(() => File.Exists(marker)));
        }
        finally
        {
            File.Delete(Path.Combine(Startup, "Buy link.txt"));
        }
    }

    [Fact]
    public void AboutShowsTheProgramsNameAndVersion()
    {
        Form1 form = Start();

        var dialogs = Dialogs(Get<ToolStripMenuItem>(form, "aboutToolStripMenuItem").PerformClick, dialog => dialog.Close());

        Assert.IsType<FormAbout>(Assert.Single(dialogs));
        Assert.Equal(Application.ProductName + Environment.NewLine + "Version " + Application.ProductVersion, Get<Label>(dialogs[0], "labelVersion").Text);
    }

    [Fact]
    public void ExitAndEscapeCloseTheWindowAfterTheDemoNotice()
    {
        Form1 exited = Start();
        var dialogs = Dialogs(Get<ToolStripMenuItem>(exited, "exitToolStripMenuItem").PerformClick, dialog => dialog.Close());
        Assert.IsType<FormDemoNotice>(Assert.Single(dialogs));
        Assert.True(exited.IsDisposed);
        // Closing the window also stops the process-list timer.
        Assert.False(Settings.refreshProcessesListTimer.Enabled);

        Form1 escaped = Start();
        dialogs = Dialogs(() => Call(escaped, "Form1_KeyDown", escaped, new KeyEventArgs(Keys.Escape)), dialog => dialog.Close());
        Assert.IsType<FormDemoNotice>(Assert.Single(dialogs));
        Assert.True(escaped.IsDisposed);
    }

    [Fact]
    public void AnErrorGoesToTheMessagesBoxAndTheLogFile()
    {
        Form1 form = Start();
        LogFile.LogFileClass.useLogFiles = true;
        File.Delete(LogFile.LogFileClass.currentLogFilePath());
        string path = Environment.GetEnvironmentVariable("PATH");
        // With PATH empty the refresh can't start its tools. The error must reach both the
        // messages box and the log, under "Get Processes".
        Environment.SetEnvironmentVariable("PATH", "");
        try
        {
            Get<ToolStripButton>(form, "toolStripButtonRefresh").PerformClick();
        }
        finally
        {
            Environment.SetEnvironmentVariable("PATH", path);
        }

        Assert.Contains("Cannot find the specified file", Messages(form));
        string log = File.ReadAllText(LogFile.LogFileClass.currentLogFilePath());
        Assert.Contains("Get Processes", log);
        Assert.Contains("Cannot find the specified file", log);
    }
}
