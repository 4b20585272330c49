using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using LogFile;
using Xunit;

public class LogFileTests : Ui
{
    /// <summary>
    /// Read once, for the day the class is loaded.
    /// </summary>
    private static readonly string Log = LogFileClass.currentLogFilePath();
    private const string Time = @"\d\d:\d\d:\d\d";

    public LogFileTests()
    {
        LogFileClass.useLogFiles = true;
        // Each test starts with no log folder.
        if (Directory.Exists(Path.Combine(Startup, "Log Files"))) Directory.Delete(Path.Combine(Startup, "Log Files"), true);
    }

    [Fact]
    public void TheLogFileIsNamedByTodayAndHoldsEachLayout()
    {
        // Day, month and year without leading zeros, as in "Log d.M.yyyy.txt".
        Assert.Equal(Startup + "\\Log Files\\Log " + DateTime.Today.Day + "." + DateTime.Today.Month + "." + DateTime.Today.Year + ".txt", Log);
        LogFileClass.useLogFiles = false;
        LogFileClass.writeLogFile("not written");
        Assert.False(File.Exists(Log));

        LogFileClass.useLogFiles = true;
        LogFileClass.writeLogFile("plain");
        LogFileClass.writeLogFile("typed", "Type");
        LogFileClass.writeLogFile(new Exception("outer", new Exception("inner")), "Error");
        LogFileClass.writeLogFile(new Exception("bare"));

        // A plain message sits on the time line. With a type, the type takes the time line, then
        // "\r\n" and the message indented by 9 spaces ("HH:mm:ss " is 9 chars). An exception gives
        // its message and then the inner one.
        Assert.Matches("^" + Time + " plain\n" + Time + " Type\n\r\n         typed\n" + Time + " Error\n\r\n         outer\ninner\n" + Time + " bare\n$", File.ReadAllText(Log));
    }

    [Fact]
    public void AFailedWriteIsQueuedAndWrittenLaterInOrder()
    {
        // A directory at the log's path makes each write fail, so both messages are held until the
        // file can be written.
        Directory.CreateDirectory(Log);
        LogFileClass.writeLogFile("first", "Queued");
        Thread.Sleep(200);
        LogFileClass.writeLogFile("second");
        Assert.True(Directory.Exists(Log));

        Directory.Delete(Log);

        Assert.True(Pump(() => File.Exists(Log) && File.ReadAllText(Log).Contains("second")));
        // Held messages are written in the order they were logged.
        Assert.Matches("^" + Time + " Queued\n\r\n         first\n" + Time + " second\n$", File.ReadAllText(Log));
    }

    [Fact]
    public void MessagesLoggedFromSeveralThreadsWhileWritesFailAreEachWrittenOnce()
    {
        Directory.CreateDirectory(Log);
        Thread[] threads = Enumerable.Range(0, 4).Select(t => new Thread(() =>
        {
            for (int i = 0; i < 200; i++)
            {
                LogFileClass.writeLogFile("message " + t + "." + i);
                Thread.Sleep(1);
            }
        })).ToArray();
        foreach (Thread thread in threads) thread.Start();
        // Removed while the threads still log, so some writes fail and some succeed.
        Thread.Sleep(30);
        Directory.Delete(Log);
        foreach (Thread thread in threads) thread.Join();

        Func<string[]> written = () =>
        {
            // The file may not be readable yet; an empty result just keeps Pump polling.
            try { return File.ReadAllLines(Log); }
            catch (IOException) { return new string[0]; }
        };
        Assert.True(Pump(() => written().Length >= 800));
        // Substring(9) drops "HH:mm:ss ", so lines compare by their text.
        Assert.Equal(800, written().Select(line => line.Substring(9)).Distinct().Count());
    }

    [Fact]
    public void OldLogFilesAreErasedOnlyWhenErasingIsOn()
    {
        string old = Path.Combine(Startup, "Log Files", "Log 1.3.2020.txt");
        Directory.CreateDirectory(Path.GetDirectoryName(old));
        File.WriteAllText(old, "");
        LogFileClass.writeLogFile("today");

        // With erasing at 0, nothing is erased and 0 is returned. At 1, files older than the given
        // days go.
        LogFileClass.eraseLogFilesOlder = 0;
        Assert.Equal(0, LogFileClass.eraseLogFilesOlderThen(7));
        LogFileClass.eraseLogFilesOlder = 1;
        Assert.Equal(1, LogFileClass.eraseLogFilesOlderThen(7));
        Assert.False(File.Exists(old));
        Assert.True(File.Exists(Log));
        // At 0 days, today's file counts as older too.
        Assert.Equal(1, LogFileClass.eraseLogFilesOlderThen(0));
        Assert.False(File.Exists(Log));
        // Erasing is turned off again so later tests keep their logs.
        LogFileClass.eraseLogFilesOlder = 0;
    }

    [Fact]
    public void BoxesGetTheTimeTheTypeAndIndentedLines()
    {
        Form form = new Form();
        TextBox textBox = new TextBox { Multiline = true };
        RichTextBox richTextBox = new RichTextBox();
        form.Controls.Add(textBox);
        form.Controls.Add(richTextBox);
        form.Show();

        LogFileClass.writeTextBox("one\ntwo", textBox);
        // A box line starts with a newline, and the lines after the first are indented.
        Assert.Matches("^\n" + Time + " one\n +two$", textBox.Text);
        textBox.Text = "";
        LogFileClass.writeTextBox("one\ntwo", "Type", textBox);
        Assert.Matches("^\n" + Time + " Type\n {9}one\n {9}two$", textBox.Text);

        LogFileClass.writeRTextBox("  trimmed  ", richTextBox);
        // Without a type, the rich box text is trimmed and ends with a newline.
        Assert.Equal("trimmed\n", richTextBox.Text);
        Thread writer = new Thread(() => LogFileClass.writeToRTextBoxAndLogFile("to the log", "Type", "from a thread", richTextBox));
        writer.Start();
        // Pumps while the thread writes, so a write handed to the window's thread can finish.
        Assert.True(Pump(() => !writer.IsAlive));
        Assert.Equal("trimmed\nfrom a thread\n", richTextBox.Text);
        Assert.Matches("^" + Time + " Type\n\r\n         to the log\n$", File.ReadAllText(Log));
        LogFileClass.writeRTextBox("error", "Type", richTextBox);
        Assert.Matches("^trimmed\nfrom a thread\n\n" + Time + " Type\n {9}error$", richTextBox.Text);
    }
}
