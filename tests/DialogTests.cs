using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AudioSpy;
using Xunit;

public class DialogTests : Ui
{
    [Fact]
    public void AutoCaptureRecordsAListedProcessWhenItPlaysAndRearmsWhenItEnds()
    {
        Form1 form = Start();

        Dialogs(Get<ToolStripMenuItem>(form, "autoCaptureToolStripMenuItem").PerformClick, dialog =>
        {
            Get<TextBox>(dialog, "textBoxProcess").Text = "pacat";
            Get<Button>(dialog, "buttonAdd").PerformClick();
            Get<Button>(dialog, "buttonSave").PerformClick();
        });
        // The ini uses \r\n line ends, and a checked entry is written as 1.
        Assert.Contains("[Auto Capture]\r\npacat=1\r\n", File.ReadAllText(Ini));
        // Saving a list that holds a checked entry leaves the auto-capture timer running.
        Assert.True(Settings.refreshAutoCaptureTimer.Enabled, "armed");

        var paplay = Play(4);
        // Waits rather than checking once, since the capture need not have started by the time
        // Play returns.
        Assert.True(Pump(() => Row(form, "pacat") != null && ((AudioSpyLib.audioProcess)Row(form, "pacat").Tag).recording), "recording");
        Assert.Contains("Start Capture for Process pacat", Messages(form));
        Assert.False(Settings.autoCaptureList[0].autoCaptureDone);

        paplay.Kill();
        // Killing the player ends its stream, so the capture ends by itself. autoCaptureDone then
        // turns true, which this test takes as the entry being rearmed.
        Assert.True(Pump(() => Messages(form).Contains("Capture done") && Settings.autoCaptureList[0].autoCaptureDone), "rearmed");
    }

    [Fact]
    public void TheAutoCaptureDialogListsUnchecksAndDeletesEntries()
    {
        // Entries are put straight into Settings. The timer is started so that the check at the
        // end shows Save turning it off.
        Settings.autoCaptureList.Add(new Settings.autoCaptureProcess("pacat", true));
        Settings.autoCaptureList.Add(new Settings.autoCaptureProcess("vlc", false));
        Settings.refreshAutoCaptureTimer.Start();
        FormAutoCapture dialog = new FormAutoCapture();
        dialog.Show();
        CheckedListBox list = Get<CheckedListBox>(dialog, "checkedListBoxProcesses");
        Assert.Equal(new object[] { "pacat", "vlc" }, list.Items.Cast<object>());
        Assert.Equal(new object[] { "pacat" }, list.CheckedItems.Cast<object>());

        list.SetItemChecked(0, false);
        list.SelectedIndex = 1;
        Get<Button>(dialog, "buttonDelete").PerformClick();
        Get<Button>(dialog, "buttonSave").PerformClick();

        // After Save only pacat is left, unchecked, and an unchecked entry is written as 0.
        Assert.Equal("pacat:False", string.Join(",", Settings.autoCaptureList.Select(a => a.process + ":" + a.autoCapture)));
        Assert.Contains("[Auto Capture]\r\npacat=0\r\n", File.ReadAllText(Ini));
        Assert.DoesNotContain("vlc", File.ReadAllText(Ini));
        // With no checked entry left, saving stops the auto-capture timer.
        Assert.False(Settings.refreshAutoCaptureTimer.Enabled);
        Assert.True(dialog.IsDisposed);
    }

    [Fact]
    public void TheDemoNoticeShowsNoticeTxtOrItsOwnTextAndTheBuyLink()
    {
        string notice = Path.Combine(Startup, "notice.txt"), link = Path.Combine(Startup, "Buy link.txt");
        // Without notice.txt the dialog falls back to its own text and link.
        File.Delete(notice);
        FormDemoNotice builtIn = new FormDemoNotice();
        builtIn.Show();
        Assert.StartsWith("DEMO version!", Get<RichTextBox>(builtIn, "richTextBox1").Text);
        Assert.Equal("http://shop.example", Get<LinkLabel>(builtIn, "linkLabelBuy").Text);

        File.WriteAllText(notice, "Our own notice");
        File.WriteAllText(link, "http://shop.example/audiospy");
        try
        {
            FormDemoNotice fromFiles = new FormDemoNotice();
            fromFiles.Show();
            Assert.Equal("Our own notice", Get<RichTextBox>(fromFiles, "richTextBox1").Text);
            Assert.Equal("http://shop.example/audiospy", Get<LinkLabel>(fromFiles, "linkLabelBuy").Text);
            Call(fromFiles, "FormDemoNotice_KeyDown", fromFiles, new KeyEventArgs(Keys.Escape));
            Assert.True(fromFiles.IsDisposed);
        }
        finally
        {
            File.Delete(notice);
            File.Delete(link);
        }
    }
}
