using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using AudioSpy;
using Xunit;

public class SettingsTests : Ui
{
    /// <summary>
    /// poz gives each part's place in the name; 0 leaves the part out.
    /// </summary>
    private static void Positions(int process, int date, int time, int counter)
    {
        Settings.file_process.poz = process;
        Settings.file_date.poz = date;
        Settings.file_time.poz = time;
        Settings.file_counter.poz = counter;
    }

    private static string[] Order(FormSettings dialog)
    {
        return Get<ListView>(dialog, "listViewFileFormat").Items.Cast<ListViewItem>().Select(i => i.Name).ToArray();
    }

    [Fact]
    public void SettingsAreWrittenToSettingsIniAndReadBack()
    {
        // With no ini these are the defaults.
        Settings.readConfigurationFile();
        Assert.Equal(Startup + "\\Capture", Settings.saveToDirectory);
        Assert.Equal(new[] { 1, 2, 3, 4 }, new[] { Settings.file_process.poz, Settings.file_date.poz, Settings.file_time.poz, Settings.file_counter.poz });
        Assert.True(Settings.autoRefreshU);
        Assert.Equal(60, Settings.autoRefreshSec);
        Assert.Empty(Settings.autoCaptureList);

        Settings.saveToDirectory = "/tmp";
        Positions(2, 1, 0, 4);
        Settings.autoRefreshU = false;
        Settings.autoRefreshSec = 30;
        Settings.autoCaptureList.Add(new Settings.autoCaptureProcess("pacat", true));
        Settings.autoCaptureList.Add(new Settings.autoCaptureProcess("vlc", false));
        Settings.writeConfigurationFile();
        // Overwritten so that the read below must take the values from the file.
        Positions(9, 9, 9, 9);
        Settings.autoRefreshU = true;
        Settings.autoCaptureList.Clear();
        Settings.readConfigurationFile();

        Assert.Equal("/tmp", Settings.saveToDirectory);
        Assert.Equal(new[] { 2, 1, 0, 4 }, new[] { Settings.file_process.poz, Settings.file_date.poz, Settings.file_time.poz, Settings.file_counter.poz });
        Assert.False(Settings.refreshProcessesListTimer.Enabled);
        // 30 s gives 30000 ms, and the timer is off since auto refresh is off.
        Assert.Equal(30000, Settings.refreshProcessesListTimer.Interval);
        Assert.Equal(new[] { "pacat:True", "vlc:False" }, Settings.autoCaptureList.Select(a => a.process + ":" + a.autoCapture));
        // True when any entry is checked; with none checked it is false.
        Assert.True(Settings.autoCaptureOn());
    }

    [Fact]
    public void TheAutoCaptureSectionIsWrittenAnewAndAnyValueButZeroIsOn()
    {
        // Any value but 0 reads as on. The section is rewritten from the list, so vlc and old are
        // dropped.
        File.WriteAllText(Ini, "[Auto Capture]\r\nvlc=5\r\nold=0\r\n");
        Settings.readConfigurationFile();
        Assert.Equal(new[] { "vlc:True", "old:False" }, Settings.autoCaptureList.Select(a => a.process + ":" + a.autoCapture));

        Settings.autoCaptureList.Clear();
        Settings.autoCaptureList.Add(new Settings.autoCaptureProcess("pacat", false));
        Settings.writeConfigurationFile();
        string ini = File.ReadAllText(Ini);
        Assert.Contains("[Auto Capture]\r\npacat=0\r\n", ini);
        Assert.DoesNotContain("vlc", ini);
        Assert.False(Settings.autoCaptureOn());

        Settings.autoCaptureList.Clear();
        Settings.writeConfigurationFile();
        // An empty list still writes the section header.
        Assert.Contains("[Auto Capture]", File.ReadAllText(Ini));
        Assert.DoesNotContain("pacat", File.ReadAllText(Ini));
    }

    [Fact]
    public void TheFileNameFollowsThePartsPositionsAndCountsExistingFiles()
    {
        // Waiting from second 58 crosses into the next minute, so the minute in the expected name
        // is the one the form uses.
        if (DateTime.Now.Second >= 58) Thread.Sleep(3000);
        Form1 form = NewForm1();
        Settings.saveToDirectory = Path.Combine(Startup, "Capture");
        AudioSpyLib.audioProcess ap = new AudioSpyLib.audioProcess { name = "pacat" };
        string date = DateTime.Now.ToString("dd.MM.yyyy"), time = DateTime.Now.ToString("HH") + "h" + DateTime.Now.ToString("mm") + "min";
        Func<int, int, int, int, string> name = (process, day, hour, counter) =>
        {
            Positions(process, day, hour, counter);
            string path = (string)Call(form, "getFileFullPath", ap);
            Assert.StartsWith(Settings.saveToDirectory + "\\", path);
            // Each name is made into a file, so the next call finds it taken.
            File.WriteAllText(path, "");
            return path.Substring(Settings.saveToDirectory.Length + 1);
        };

        Assert.Equal("pacat_" + date + "_" + time + ".wav", name(1, 2, 3, 4));
        // The name without a counter is tried first. When that file exists, the counter starts at
        // 1 and rises until the name is free.
        Assert.Equal("pacat_" + date + "_" + time + "_1.wav", name(1, 2, 3, 4));
        Assert.Equal("pacat_" + date + "_" + time + "_2.wav", name(1, 2, 3, 4));
        Assert.Equal(date + "_pacat_" + time + ".wav", name(2, 1, 3, 4));
        // Counter first: pacat_date_time.wav already exists, so even the first name in this order
        // gets 1.
        Assert.Equal("1_pacat_" + date + "_" + time + ".wav", name(2, 3, 4, 1));
        Assert.Equal("2_pacat_" + date + "_" + time + ".wav", name(2, 3, 4, 1));
        Assert.Equal("pacat_1_" + date + "_" + time + ".wav", name(1, 3, 4, 2));
        Assert.Equal("pacat_" + date + "_1_" + time + ".wav", name(1, 2, 4, 3));
        // Time at 0 is left out, and date_pacat.wav is still free, so there is no counter.
        Assert.Equal(date + "_pacat.wav", name(2, 1, 0, 4));
    }

    [Fact]
    public void TheSettingsDialogSavesTheDirectoryTheOrderAndAutoRefresh()
    {
        Form1 form = Start();
        string directory = Path.Combine(Startup, "Capture", "Elsewhere");
        Directory.CreateDirectory(directory);

        var dialogs = Dialogs(Get<ToolStripMenuItem>(form, "settingsToolStripMenuItem").PerformClick, dialog =>
        {
            Get<TextBox>(dialog, "textBoxDir").Text = directory;
            // Item 1 moved up swaps the first two parts, giving Process=2 and Date=1.
            Get<ListView>(dialog, "listViewFileFormat").Items[1].Selected = true;
            Get<Button>(dialog, "buttonUp").PerformClick();
            Get<CheckBox>(dialog, "checkBoxUseAutoRefresh").Checked = false;
            Get<Button>(dialog, "buttonSave").PerformClick();
        });

        Assert.False(dialogs[0].Visible);
        string ini = File.ReadAllText(Ini);
        Assert.Contains("Save To Directory=" + directory + "\r\n", ini);
        Assert.Contains("[File Name]\r\nProcess=2\r\nDate=1\r\nTime=3\r\nCounter=4\r\n", ini);
        // The unchecked box is written as Use=0; the seconds keep the default.
        Assert.Contains("[Auto Refresh]\r\nUse=0\r\nSeconds=60\r\n", ini);
        Assert.Contains("[Auto Capture]", ini);
        Assert.Equal(directory, Settings.saveToDirectory);
        Assert.False(Settings.refreshProcessesListTimer.Enabled);
    }

    [Fact]
    public void FileNamePartsLoadMoveWithButtonsAndKeysAndTheSampleFollows()
    {
        Settings.readConfigurationFile();
        Positions(2, 1, 3, 4);
        FormSettings dialog = new FormSettings();
        dialog.Show();
        ListView list = Get<ListView>(dialog, "listViewFileFormat");
        // Parts are listed by their poz.
        Assert.Equal(new[] { "date", "process", "time", "counter" }, Order(dialog));

        list.Items[2].Selected = true;
        Assert.True(Get<Button>(dialog, "buttonUp").Enabled && Get<Button>(dialog, "buttonDown").Enabled);
        Call(dialog, "listViewFileFormat_KeyDown", list, new KeyEventArgs(Keys.Up));
        Assert.Equal(new[] { "date", "time", "process", "counter" }, Order(dialog));
        // The sample uses fixed example values, not today's.
        Assert.Equal("Sample: 01.01.2012_12h00min_wmplayer.exe_1.wav", Get<Label>(dialog, "labelSample").Text);

        list.SelectedItems.Clear();
        list.Items[0].Selected = true;
        // Up is disabled on the first part and Down on the last.
        Assert.False(Get<Button>(dialog, "buttonUp").Enabled);
        Get<Button>(dialog, "buttonDown").PerformClick();
        Assert.Equal(new[] { "time", "date", "process", "counter" }, Order(dialog));
        list.SelectedItems.Clear();
        list.Items[3].Selected = true;
        Assert.False(Get<Button>(dialog, "buttonDown").Enabled);
    }

    [Fact]
    public void AClickSelectsTheTileUnderItAfterALoadedOrderAndAMove()
    {
        Settings.readConfigurationFile();
        Positions(4, 1, 0, 3);
        FormSettings dialog = new FormSettings();
        dialog.Show();
        ListView list = Get<ListView>(dialog, "listViewFileFormat");
        // Gives the list time to lay out before its item bounds are read.
        Pump(() => false, 300);
        Assert.Equal(new[] { "date", "time", "counter", "process" }, Order(dialog));
        Action clickEach = () =>
        {
            foreach (ListViewItem item in list.Items.Cast<ListViewItem>().ToList())
            {
                // A real click 10 px inside the tile's left edge, at mid height, so hit-testing
                // uses the bounds after the order changed.
                System.Drawing.Point point = list.PointToScreen(new System.Drawing.Point(item.Bounds.Left + 10, item.Bounds.Top + item.Bounds.Height / 2));
                Run("xdotool", "mousemove " + point.X + " " + point.Y + " click 1");
                Assert.True(Pump(() => list.SelectedItems.Count == 1 && list.SelectedItems[0] == item, 2000), item.Name);
            }
        };
        clickEach();

        Get<Button>(dialog, "buttonUp").PerformClick();
        Assert.Equal(new[] { "date", "time", "process", "counter" }, Order(dialog));
        clickEach();
    }

    [Fact]
    public void PartsAreRemovedAndAddedBackButCounterStays()
    {
        Settings.readConfigurationFile();
        Settings.saveToDirectory = Startup;
        FormSettings dialog = new FormSettings();
        dialog.Show();
        ListView list = Get<ListView>(dialog, "listViewFileFormat");

        // Item 2 is time in the default order; removing it unchecks it and drops it from the
        // sample.
        list.Items[2].Selected = true;
        Get<Button>(dialog, "buttonDelete").PerformClick();
        Assert.False(list.Items[2].Checked);
        Assert.Equal("Sample: wmplayer.exe_01.01.2012_1.wav", Get<Label>(dialog, "labelSample").Text);
        Assert.True(Get<Button>(dialog, "buttonAdd").Enabled);
        Call(dialog, "listViewFileFormat_KeyDown", list, new KeyEventArgs(Keys.Insert));
        Assert.True(list.Items[2].Checked);
        Assert.Equal("Sample: wmplayer.exe_01.01.2012_12h00min_1.wav", Get<Label>(dialog, "labelSample").Text);

        list.SelectedItems.Clear();
        list.Items[3].Selected = true;
        // The counter can't be removed: Delete is disabled and the Delete key leaves it checked.
        Assert.False(Get<Button>(dialog, "buttonDelete").Enabled);
        Call(dialog, "listViewFileFormat_KeyDown", list, new KeyEventArgs(Keys.Delete));
        Assert.True(list.Items[3].Checked);

        list.SelectedItems.Clear();
        list.Items[0].Selected = true;
        Call(dialog, "listViewFileFormat_KeyDown", list, new KeyEventArgs(Keys.Delete));
        Get<Button>(dialog, "buttonSave").PerformClick();
        // The removed process is saved as 0, and the counter keeps place 4.
        Assert.Equal(0, Settings.file_process.poz);
        Assert.Equal(4, Settings.file_counter.poz);
        Assert.Contains("Process=0", File.ReadAllText(Ini));
    }

    [Fact]
    public void ACaptureDirectoryThatDoesNotExistIsMarkedAndNothingIsSaved()
    {
        Settings.readConfigurationFile();
        FormSettings dialog = new FormSettings();
        dialog.Show();
        Get<TextBox>(dialog, "textBoxDir").Text = "/nonexistent/capture";

        Get<Button>(dialog, "buttonSave").PerformClick();

        // A directory that doesn't exist is marked, no ini is written, the setting stays, and the
        // dialog stays open.
        Assert.Equal(System.Drawing.Color.Coral, Get<TextBox>(dialog, "textBoxDir").BackColor);
        Assert.False(File.Exists(Ini));
        Assert.Equal(Startup + "\\Capture", Settings.saveToDirectory);
        Assert.False(dialog.IsDisposed);
        Call(dialog, "FormSettings_KeyDown", dialog, new KeyEventArgs(Keys.Escape));
        Assert.True(dialog.IsDisposed);
    }
}
