using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AudioSpy;
using GlacialComponents.Controls.GlacialListView;
using Xunit;

public class Form1Tests : Ui
{
    private static GLVItem Row(Form1 form, string name)
    {
        return Get<GlacialListView>(form, "glvProcesses").Items.Find(name);
    }

    private static Button Button(GLVItem item, int column)
    {
        return (Button)item.SubItems[column].Control;
    }

    private static string Messages(Form1 form)
    {
        return Get<RichTextBox>(form, "richTextBoxMessages").Text;
    }

    /// <summary>Refreshes the list while a tone plays and records it with Rec and Stop.</summary>
    private static GLVItem Record(Form1 form, Process paplay, int milliseconds)
    {
        Get<ToolStripButton>(form, "toolStripButtonRefresh").PerformClick();
        GLVItem item = Row(form, "pacat");
        Button(item, 2).PerformClick();
        Pump(() => false, milliseconds);
        Button(item, 3).PerformClick();
        Assert.True(Pump(() => Messages(form).Contains("Capture done")));
        return item;
    }

    [Fact]
    public void StartReadsTheDefaultSettingsAndShowsTheDemoNotice()
    {
        Form1 form = new Form1();
        var dialogs = Dialogs(form.Show, dialog => dialog.Close());

        Assert.IsType<FormDemoNotice>(Assert.Single(dialogs));
        Assert.Equal(Startup + "\\Capture", Settings.saveToDirectory);
        Assert.True(Directory.Exists(Path.Combine(Startup, "Capture")));
        Assert.True(Settings.refreshProcessesListTimer.Enabled);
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

        Assert.True(Pump(() => Row(form, "pacat") == null));
    }

    [Fact]
    public void RecordWritesTheProcessSoundIntoANamedWavFile()
    {
        Form1 form = Start();
        Process paplay = Play(4);
        Get<ToolStripButton>(form, "toolStripButtonRefresh").PerformClick();
        GLVItem item = Row(form, "pacat");
        string expected = Startup + "\\Capture\\pacat_" + DateTime.Now.ToString("dd.MM.yyyy") + "_" + DateTime.Now.ToString("hh") + "h" + DateTime.Now.ToString("mm") + "min.wav";

        Button(item, 2).PerformClick();

        Assert.Contains("Start Capture for Process pacat", Messages(form));
        Assert.Equal(expected, ((AudioSpyLib.audioProcess)item.Tag).capturePath);
        Assert.False(Button(item, 2).Enabled);
        Assert.True(Button(item, 3).Enabled);
        Assert.True(Pump(() => item.SubItems[1].Text == "00:00:02"));
        Assert.True(File.Exists(expected));
        Button(item, 3).PerformClick();
    }

    [Fact]
    public void StopEndsTheCaptureWithAValidWavAndResetsTheButtons()
    {
        Form1 form = Start();
        GLVItem item = Record(form, Play(5), 2500);

        Assert.True(Pump(() => Button(item, 2).Enabled && Button(item, 4).Enabled && !Button(item, 3).Enabled), "buttons");
        Assert.False(((AudioSpyLib.audioProcess)item.Tag).recording);
        byte[] wav = File.ReadAllBytes(((AudioSpyLib.audioProcess)item.Tag).capturePath);
        Assert.Equal(wav.Length - 44, BitConverter.ToInt32(wav, 40));
        Assert.True(wav.Skip(44).Any(b => b != 0), "sound");
    }

    [Fact]
    public void PlayMovesTheTrackBarAndStopsAtTheEnd()
    {
        Form1 form = Start();
        GLVItem item = Record(form, Play(5), 2500);
        TrackBar trackBar = Get<TrackBar>(form, "trackBarPlaying");

        Button(item, 4).PerformClick();

        Assert.True(((AudioSpyLib.audioProcess)item.Tag).playing);
        Assert.True(Pump(() => trackBar.Value > 0));
        Assert.True(Pump(() => !((AudioSpyLib.audioProcess)item.Tag).playing));
        Assert.True(Button(item, 4).Enabled);
        Assert.False(Button(item, 3).Enabled);
    }
}
