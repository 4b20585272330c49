using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Media;
using Hosts;

namespace AudioSpy
{
    /// <summary>
    /// The processes that play sound, the capture of one process's sound into a WAV file through the
    /// capture driver, and the playback of that file.
    /// </summary>
    public class AudioSpyLib
    {
        public delegate void FCallBackMessage(uint id, string message);
        public delegate void FCallBackDataBuffer(uint id, string data, uint sec);

        public struct audioProcess
        {
            public uint id;
            public string name;
            public string details;
            public string processPath;
            public bool recording;
            public bool playing;
            public string capturePath;
            public System.Windows.Forms.Timer time;
            public MediaPlayer mp;
            public Process process;

            public bool processExists()
            {
                try
                {
                    return Process.GetProcessById((int)id).MainModule.ModuleName == name;
                }
                catch
                {
                    return false;
                }
            }

            public static bool processExists(string name)
            {
                foreach (Process p in Process.GetProcesses())
                {
                    try
                    {
                        if (p.MainModule.ModuleName == name) return true;
                    }
                    catch
                    {
                    }
                }
                return false;
            }

            public bool playSound()
            {
                if (capturePath == "" || !File.Exists(capturePath)) return false;
                mp.Open(new Uri(capturePath));
                mp.Play();
                playing = true;
                return true;
            }

            public void stopSound()
            {
                mp.Stop();
                playing = false;
            }
        }

        public static List<audioProcess> getProcesses(int excludeId)
        {
            List<audioProcess> list = new List<audioProcess>();
            foreach (uint id in CaptureDriver.PlayingProcesses().Keys)
            {
                if (id == excludeId) continue;
                try
                {
                    audioProcess ap = new audioProcess();
                    ap.id = id;
                    ap.process = Process.GetProcessById((int)id);
                    ap.name = ap.process.MainModule.ModuleName;
                    ap.processPath = ap.process.MainModule.FileName;
                    ap.details = ap.name + " (" + id + ") " + ap.processPath;
                    ap.capturePath = "";
                    ap.time = new System.Windows.Forms.Timer();
                    ap.time.Interval = 1000;
                    ap.mp = new MediaPlayer();
                    list.Add(ap);
                }
                catch
                {
                    // The process ended while the list was read.
                }
            }
            return list;
        }

        public static void StartCapture(uint id, string path, FCallBackMessage messages, FCallBackDataBuffer data)
        {
            CaptureDriver.StartCapture(id, path, messages.Invoke, data.Invoke);
        }

        public static void stopCapture(uint id, FCallBackMessage messages, ref audioProcess ap)
        {
            CaptureDriver.StopCapture(id);
            ap.recording = false;
        }

        public static void goToProcess(audioProcess ap)
        {
            WindowSwitch.BringToFront((int)ap.id);
        }
    }
}
