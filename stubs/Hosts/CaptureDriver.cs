// Stand-in for the AudioSpy capture driver (a Windows kernel driver with its user side), which
// can't run here. It hands on to the PulseAudio sound server: pactl lists the streams that play
// sound, and parec records one of them while this class writes the samples into a WAV file.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace Hosts
{
    public static class CaptureDriver
    {
        private const int rate = 44100, channels = 2, bytesPerSecond = rate * channels * 2;
        private static readonly Dictionary<uint, Process> captures = new Dictionary<uint, Process>();

        public static bool IsInstalled()
        {
            return new[] { "pactl", "parec" }.All(tool => (Environment.GetEnvironmentVariable("PATH") ?? "").Split(':').Any(dir => File.Exists(Path.Combine(dir, tool))));
        }

        public static bool IsRunning()
        {
            try
            {
                using (Process pactl = run("pactl", "info"))
                {
                    pactl.StandardOutput.ReadToEnd();
                    pactl.WaitForExit();
                    return pactl.ExitCode == 0;
                }
            }
            catch
            {
                return false;
            }
        }

        // The ids of the processes that play sound, each with the index of its stream.
        public static Dictionary<uint, uint> PlayingProcesses()
        {
            Dictionary<uint, uint> streams = new Dictionary<uint, uint>();
            string list;
            using (Process pactl = run("pactl", "list sink-inputs"))
            {
                list = pactl.StandardOutput.ReadToEnd();
                pactl.WaitForExit();
            }
            uint stream = 0;
            foreach (string line in list.Split('\n'))
            {
                Match match = Regex.Match(line, @"^Sink Input #(\d+)");
                if (match.Success) stream = uint.Parse(match.Groups[1].Value);
                match = Regex.Match(line, @"application\.process\.id = ""(\d+)""");
                if (match.Success) streams[uint.Parse(match.Groups[1].Value)] = stream;
            }
            return streams;
        }

        public static void StartCapture(uint processId, string path, Action<uint, string> message, Action<uint, string, uint> data)
        {
            uint stream;
            if (!PlayingProcesses().TryGetValue(processId, out stream))
                throw new InvalidOperationException("Process " + processId + " plays no sound");
            Process parec = run("parec", "--monitor-stream=" + stream + " --latency-msec=100 --raw --format=s16le --rate=" + rate + " --channels=" + channels);
            lock (captures) captures[processId] = parec;
            new Thread(() => record(processId, parec, path, message, data)) { IsBackground = true }.Start();
        }

        public static void StopCapture(uint processId)
        {
            Process parec;
            lock (captures)
            {
                if (!captures.TryGetValue(processId, out parec)) return;
                captures.Remove(processId);
            }
            try
            {
                parec.Kill();
            }
            catch (InvalidOperationException)
            {
            }
        }

        // Runs until parec ends: stopped, or the stream that it records has ended.
        private static void record(uint processId, Process parec, string path, Action<uint, string> message, Action<uint, string, uint> data)
        {
            try
            {
                using (FileStream file = new FileStream(path, FileMode.Create))
                {
                    uint total = 0;
                    int read;
                    byte[] buffer = new byte[bytesPerSecond / 10];
                    writeHeader(file, 0);
                    while ((read = parec.StandardOutput.BaseStream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        file.Write(buffer, 0, read);
                        total += (uint)read;
                        data(processId, total.ToString(), total / bytesPerSecond);
                    }
                    file.Position = 0;
                    writeHeader(file, total);
                }
            }
            catch (Exception e)
            {
                StopCapture(processId);
                message(processId, "Capture error: " + e.Message);
            }
            lock (captures)
            {
                Process current;
                if (captures.TryGetValue(processId, out current) && current == parec) captures.Remove(processId);
            }
            parec.WaitForExit();
            parec.Dispose();
            message(processId, "Capture done: " + path);
        }

        private static void writeHeader(Stream file, uint dataBytes)
        {
            BinaryWriter writer = new BinaryWriter(file);
            writer.Write(Encoding.ASCII.GetBytes("RIFF"));
            writer.Write(36 + dataBytes);
            writer.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
            writer.Write(16);
            writer.Write((short)1);
            writer.Write((short)channels);
            writer.Write(rate);
            writer.Write(bytesPerSecond);
            writer.Write((short)(channels * 2));
            writer.Write((short)16);
            writer.Write(Encoding.ASCII.GetBytes("data"));
            writer.Write(dataBytes);
            writer.Flush();
        }

        private static Process run(string file, string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo(file, arguments);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.CreateNoWindow = true;
            info.EnvironmentVariables["LC_ALL"] = "C";
            return Process.Start(info);
        }
    }
}
