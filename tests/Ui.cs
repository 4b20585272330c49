using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AudioSpy;
using GlacialComponents.Controls.GlacialListView;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the program's forms as a user would: opens them, answers their dialogs and waits for
/// what they do. Each test starts from no Settings.ini and an empty auto capture list.
/// </summary>
public class Ui : IDisposable
{
    protected static readonly string Startup = Application.StartupPath;
    protected static readonly string Ini = Path.Combine(Startup, "Settings.ini");
    private readonly List<Process> players = new List<Process>();
    private readonly List<Form1> windows = new List<Form1>();

    public Ui()
    {
        File.Delete(Ini);
        if (Directory.Exists(Path.Combine(Startup, "Capture"))) Directory.Delete(Path.Combine(Startup, "Capture"), true);
        Settings.autoCaptureList.Clear();
    }

    public virtual void Dispose()
    {
        Settings.refreshProcessesListTimer.Stop();
        Settings.refreshAutoCaptureTimer.Stop();
        // Each Form1 adds its handlers to the shared timers: a test's window must not tick in the next.
        foreach (Form1 form in windows)
        {
            Settings.refreshProcessesListTimer.Tick -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), form, "refreshProcessesListTimer_Tick");
            Settings.refreshAutoCaptureTimer.Tick -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), form, "refreshAutoCaptureTimer_Tick");
        }
        foreach (Process paplay in players.Where(p => !p.HasExited)) paplay.Kill();
        Pump(() => players.All(p => p.HasExited), 2000);
        Pump(() => false, 300);
        // Hidden, not disposed: a process that ends later still finds its list to leave.
        foreach (Form form in Application.OpenForms.Cast<Form>().ToList()) form.Hide();
    }

    protected static T Get<T>(object target, string field)
    {
        return (T)target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(target);
    }

    protected static object Call(object target, string method, params object[] args)
    {
        Type type = target as Type ?? target.GetType();
        return type.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).Invoke(target is Type ? null : target, args);
    }

    /// <summary>Lets the forms work until the condition holds, for at most the given time.</summary>
    protected static bool Pump(Func<bool> until, int milliseconds = 10000)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (!until())
        {
            if (clock.ElapsedMilliseconds > milliseconds) return false;
            Application.DoEvents();
            Thread.Sleep(20);
        }
        return true;
    }

    /// <summary>Runs open and hands each modal dialog that it shows to answer, which closes it.</summary>
    protected static List<Form> Dialogs(Action open, Action<Form> answer)
    {
        List<Form> seen = new List<Form>();
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        timer.Interval = 100;
        timer.Tick += delegate
        {
            Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !seen.Contains(f));
            if (dialog == null) return;
            seen.Add(dialog);
            answer(dialog);
        };
        timer.Start();
        open();
        Pump(() => seen.Count > 0, 3000);
        timer.Dispose();
        return seen;
    }

    /// <summary>Makes a main window that the test cleans up after.</summary>
    protected Form1 NewForm1()
    {
        Form1 form = new Form1();
        windows.Add(form);
        return form;
    }

    /// <summary>Starts the main window as Program.Main does, closing the demo notice.</summary>
    protected Form1 Start()
    {
        Form1 form = NewForm1();
        Dialogs(form.Show, dialog => dialog.Close());
        return form;
    }

    protected static GLVItem Row(Form1 form, string name)
    {
        return Get<GlacialListView>(form, "glvProcesses").Items.Find(name);
    }

    protected static Button Button(GLVItem item, int column)
    {
        return (Button)item.SubItems[column].Control;
    }

    protected static string Messages(Form1 form)
    {
        return Get<RichTextBox>(form, "richTextBoxMessages").Text;
    }

    protected static string Run(string file, string arguments)
    {
        ProcessStartInfo info = new ProcessStartInfo(file, arguments) { UseShellExecute = false, RedirectStandardOutput = true };
        using (Process process = Process.Start(info))
        {
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output;
        }
    }

    /// <summary>Plays a tone of the given length through the sound server.</summary>
    protected Process Play(int seconds)
    {
        string wav = Path.Combine(Path.GetTempPath(), "tone" + seconds + ".wav");
        using (BinaryWriter writer = new BinaryWriter(File.Create(wav)))
        {
            int bytes = seconds * 44100 * 2;
            writer.Write("RIFF".ToCharArray());
            writer.Write(36 + bytes);
            writer.Write("WAVEfmt ".ToCharArray());
            writer.Write(new int[] { 16, 0x10001, 44100, 88200, 0x100002 }.SelectMany(BitConverter.GetBytes).ToArray());
            writer.Write("data".ToCharArray());
            writer.Write(bytes);
            for (int i = 0; i < bytes / 2; i++) writer.Write((short)(8000 * Math.Sin(i * 0.06)));
        }
        Process paplay = Process.Start(new ProcessStartInfo("paplay", wav) { UseShellExecute = false });
        players.Add(paplay);
        Pump(() => Hosts.CaptureDriver.PlayingProcesses().ContainsKey((uint)paplay.Id), 5000);
        return paplay;
    }
}
