/*
 * Loads and saves the program's settings in Settings.ini beside the executable. It reads and
 * writes values through the INILib native library, and uses kernel32's WritePrivateProfileString
 * to remove keys and sections. All state lives in static fields: the capture directory, a list of
 * per-process auto-capture flags, four file-name part positions, and the auto-refresh options that
 * drive refreshProcessesListTimer. readConfigurationFile fills these fields and
 * writeConfigurationFile writes them back. Each settings group sits in its own try block, so a
 * failure is logged and the remaining groups are still handled.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Text;
using System.Windows.Forms;


namespace AudioSpy
{
    public class Settings
    {
       
        /// <summary>
        /// One process name read as a key of the Auto Capture section, with its stored flag in
        /// autoCapture; the constructor sets autoCaptureDone to true whatever the arguments are.
        /// </summary>
        public struct autoCaptureProcess
        {
           public  string process;
           public bool autoCapture;
           public bool autoCaptureDone;

            public autoCaptureProcess(string process, bool autoCapture)
            {
                this.process = process;
                this.autoCapture = autoCapture;
                this.autoCaptureDone = true;
            }
        }

        /// <summary>
        /// Pairs a file-name part with its position poz, stored under the File Name section; the
        /// defaults are process 1, date 2, time 3 and counter 4.
        /// </summary>
        public struct fileName
        {
            public string name;
            public int poz;

            public fileName(string name, int poz)
            {
                this.name = name;
                this.poz = poz;
            }
        }

        /// <summary>
        /// Shared by every caller: readConfigurationFile appends to it, writeConfigurationFile
        /// persists it in order, and autoCaptureOn scans it.
        /// </summary>
        public static List<autoCaptureProcess> autoCaptureList= new List<autoCaptureProcess>();

        /// <summary>
        /// Resolved at run time; every INILib import below passes ANSI strings with the stdcall
        /// convention.
        /// </summary>
        const string iniLibraryPath = "INILib";

        /// <summary>
        /// Fills rez with the result; callers here pass a StringBuilder with capacity 5000 as the
        /// output buffer.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(iniLibraryPath, EntryPoint = "ReadString", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        static extern void ReadString(string ini, string Section, string Ident, string DefaultValue, StringBuilder rez);

        [System.Runtime.InteropServices.DllImport(iniLibraryPath, EntryPoint = "WriteString", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        static extern void WriteString(string ini, string Section, string Ident, string ConstantValue);

        [System.Runtime.InteropServices.DllImport(iniLibraryPath, EntryPoint = "ReadInteger", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        static extern int ReadInteger(string ini, string Section, string Ident, int DefaultValue);

        [System.Runtime.InteropServices.DllImport(iniLibraryPath, EntryPoint = "WriteInteger", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        static extern void WriteInteger(string ini, string Section, string Ident, int ConstantValue);

        [System.Runtime.InteropServices.DllImport(iniLibraryPath, EntryPoint = "ReadSectionValues", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        static extern void ReadSectionValues(string ini, string Section, StringBuilder rez);

        [System.Runtime.InteropServices.DllImport(iniLibraryPath, EntryPoint = "ReadSections", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        static extern void ReadSections(string ini, StringBuilder rez);

        [System.Runtime.InteropServices.DllImport(iniLibraryPath, EntryPoint = "ReadSection", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        static extern void ReadSection(string ini, string Section, StringBuilder rez);


        //----------------------------------

        [System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "WritePrivateProfileString", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        static extern bool WritePrivateProfileString(string lpAppName, string lpKeyName, string lpString, string lpFileName);



        /// <summary>
        /// Booleans are stored as integers, with a default of true passed as 1; any nonzero stored
        /// value reads as true, so a stored 2 returns true and only 0 returns false.
        /// </summary>
        private static bool ReadBool(string ini, string Section, string Ident, bool DefaultValue)
        {
            if (ReadInteger(ini, Section, Ident, DefaultValue == true ? 1 : 0) == 0)
                return false;
            else
                return true;
        }
        /// <summary>
        /// Writes 1 or 0, the pair of values ReadBool maps back.
        /// </summary>
        private static void WriteBool(string ini, string Section, string Ident, bool ConstantValue)
        {
            if (ConstantValue == true)
            {
                WriteInteger(ini, Section, Ident, 1);
            }
            else
            {
                WriteInteger(ini, Section, Ident, 0);
            }
        }

        /// <summary>
        /// The library returns the section as one string separated by CRLF; splitting with
        /// RemoveEmptyEntries turns "x\r\ny\r\n" into ["x","y"], and an empty result gives an empty
        /// array.
        /// </summary>
        private static string[] ReadSectionValuesArray(string ini, string Section)
        {
            string[] rezArray;
            string[] seperator = { "\r\n" };
            StringBuilder rez = new StringBuilder(5000);

            ReadSectionValues(ini, Section, rez);
            rezArray = rez.ToString().Split(seperator, StringSplitOptions.RemoveEmptyEntries);
            return rezArray;
        }

        /// <summary>
        /// Same splitting as above, applied to the list of section names in the file.
        /// </summary>
        private static string[] ReadSectionsArray(string ini)
        {
            string[] rezArray;
            string[] seperator = { "\r\n" };
            StringBuilder rez = new StringBuilder(5000);

            ReadSections(ini, rez);
            rezArray = rez.ToString().Split(seperator, StringSplitOptions.RemoveEmptyEntries);
            return rezArray;
        }

        /// <summary>
        /// Returns the key names of one section; readConfigurationFile treats each name as a
        /// process name.
        /// </summary>
        public static string[] ReadSectionArray(string ini, string Section)
        {
            string[] rezArray;
            string[] seperator = { "\r\n" };
            StringBuilder rez = new StringBuilder(5000);

            ReadSection(ini, Section, rez);
            rezArray = rez.ToString().Split(seperator, StringSplitOptions.RemoveEmptyEntries);
            return rezArray;
        }

        //------------------------------------

        private static void deleteKey(string file, string section, string key)
        {
            // A null value tells WritePrivateProfileString to delete the key; nothing happens when
            // the file is missing or either name is null.
            if (File.Exists(file) && section != null && key != null)
                WritePrivateProfileString(section, key, null, file);
        }

        private static void deleteSection(string file, string section)
        {
            // A null key name removes the whole section together with all its keys.
            if (File.Exists(file) && section != null)
                WritePrivateProfileString(section, null, null, file);
        }

        /// <summary>
        /// A section can only be written together with a key, so a placeholder key is written first
        /// to make the section exist.
        /// </summary>
        private static void writeSection(string file, string section)
        {
            if (File.Exists(file) && section != null)
                WritePrivateProfileString(section, "123temp456ID789", "", file);
            // The placeholder key is then removed again; deleteKey checks the file itself, so this
            // runs even when the write above was skipped.
            deleteKey(file, section, "123temp456ID789");
        }
        //-------------------------------------

        public static string saveToDirectory;

        // for auto refresh
        public static System.Windows.Forms.Timer refreshProcessesListTimer = new System.Windows.Forms.Timer();
        public static System.Windows.Forms.Timer refreshAutoCaptureTimer = new System.Windows.Forms.Timer();
        /// <summary>
        /// Backing field for autoRefreshU, which keeps the process-list timer running or stopped to
        /// match this value.
        /// </summary>
        private static bool autoRefreshUse;
        /// <summary>
        /// Backing field for autoRefreshSec; a value of 0 stops the timer and leaves the timer's
        /// Interval unchanged.
        /// </summary>
        private static int autoRefreshSeconds;

        /// <summary>
        /// Positions of the four file-name parts; they are loaded with defaults 1 to 4 and written
        /// back unchanged.
        /// </summary>
        public static fileName file_process;
        public static fileName file_date;
        public static fileName file_time;
        public static fileName file_counter;


        /// <summary>
        /// All state is static, so each new instance re-reads the file, and the Auto Capture
        /// entries are appended to autoCaptureList again.
        /// </summary>
        public Settings()
        {
            readConfigurationFile();
        }

        public static bool autoRefreshU
        {
            get
            {
                return autoRefreshUse;
            }
            set
            {
               
                // Starts or stops the process-list timer at once; the timer runs at whatever
                // Interval it currently has.
                autoRefreshUse = value;
                if (value == true)
                {
                    refreshProcessesListTimer.Start();
                }
                else
                {
                    refreshProcessesListTimer.Stop();
                }
            }
        }

        public static int autoRefreshSec
        {
            get
            {
                return autoRefreshSeconds;
            }
            set
            {
                try
                {
                    // A value of 0 only stops the timer; a nonzero value does not restart it,
                    // because only setting autoRefreshU to true starts it.
                    if (value == 0)
                    {
                        refreshProcessesListTimer.Stop();
                    }
                   
                }
                catch { }

                autoRefreshSeconds = value;
                // A WinForms timer rejects an Interval below 1, so 0 never reaches it; 60 seconds
                // becomes 60000 ms.
                if (value != 0)
                {
                    refreshProcessesListTimer.Interval = autoRefreshSeconds * 1000;
                }
            }
        }


        public static void readConfigurationFile()
        {
            try
            {
                StringBuilder rez = new StringBuilder(5000);
                // Creates the Capture folder so the default save location exists before it is used
                // as the fallback value.
                if (!Directory.Exists(Application.StartupPath + "\\Capture"))
                {
                    Directory.CreateDirectory(Application.StartupPath + "\\Capture");
                }
                // Uses the startup path's Capture folder when the Save To Directory key is absent.
                ReadString(Application.StartupPath + "\\Settings.ini", "Settings", "Save To Directory", Application.StartupPath + "\\Capture", rez);
                saveToDirectory = rez.ToString();
                rez.Clear();

            }
            catch (Exception e)
            {
                // If any step above throws, such as when the folder cannot be created, files are
                // saved to the startup folder itself.
                saveToDirectory = Application.StartupPath;
                LogFile.LogFileClass.writeLogFile(e, "Read Save Settings");
            }

            try
            {
                foreach (string temp in ReadSectionArray(Application.StartupPath + "\\Settings.ini", "Auto Capture"))
                {
                    // Each key name becomes a process entry, and a missing or non-integer flag
                    // reads as false.
                    autoCaptureList.Add(new autoCaptureProcess(temp, ReadBool(Application.StartupPath + "\\Settings.ini", "Auto Capture", temp, false)));
                }
            }
            catch (Exception e)
            {
                LogFile.LogFileClass.writeLogFile(e, "Read Auto Capture Settings");
            }

            try
            {
                // If a key is missing, its default position applies, so a fresh file yields the
                // order process, date, time, counter.
                file_process = new fileName("process", ReadInteger(Application.StartupPath + "\\Settings.ini", "File Name", "Process", 1));
                file_date = new fileName("date", ReadInteger(Application.StartupPath + "\\Settings.ini", "File Name", "Date", 2));
                file_time = new fileName("time", ReadInteger(Application.StartupPath + "\\Settings.ini", "File Name", "Time", 3));
                file_counter = new fileName("counter", ReadInteger(Application.StartupPath + "\\Settings.ini", "File Name", "Counter", 4));
            }
            catch (Exception e)
            {
                LogFile.LogFileClass.writeLogFile(e, "Read File Name Settings");
            }

            try
            {
                // Use is applied before Seconds, so if Seconds is 0 the timer started here is
                // stopped again by the next line.
                autoRefreshU = ReadBool(Application.StartupPath + "\\Settings.ini", "Auto Refresh", "Use", true);
                // If this throws, for example because a negative Seconds value is rejected as a
                // timer interval, the catch falls back to Use true and 60 seconds.
                autoRefreshSec = ReadInteger(Application.StartupPath + "\\Settings.ini", "Auto Refresh", "Seconds", 60);
            }
            catch (Exception e)
            {
                autoRefreshU = true;
                autoRefreshSec = 60;
                LogFile.LogFileClass.writeLogFile(e, "Read Auto Refresh Settings");
            }
        }
        public static void writeConfigurationFile()
        {
            try
            {
                WriteString(Application.StartupPath + "\\Settings.ini", "Settings", "Save To Directory", saveToDirectory);
            }
            catch (Exception e)
            {
                LogFile.LogFileClass.writeLogFile(e.Message, "Write Save Settings");
            }

            try
            {
                // The section is cleared and then recreated empty, so processes removed from
                // autoCaptureList no longer remain in the file.
                deleteSection(Application.StartupPath + "\\Settings.ini", "Auto Capture");
                writeSection(Application.StartupPath + "\\Settings.ini", "Auto Capture");
                foreach (autoCaptureProcess temp in autoCaptureList)
                {
                    // Writes each process as a key with a value of 1 or 0, which is the form
                    // readConfigurationFile reads back.
                    WriteBool(Application.StartupPath + "\\Settings.ini", "Auto Capture", temp.process, temp.autoCapture);
                }
            }
            catch (Exception e)
            {
                LogFile.LogFileClass.writeLogFile(e.Message, "Write Audio Capture Settings");
            }

            try
            {
                // Positions are written exactly as held, with no check for duplicates or range.
                WriteInteger(Application.StartupPath + "\\Settings.ini", "File Name", "Process", file_process.poz);
                WriteInteger(Application.StartupPath + "\\Settings.ini", "File Name", "Date", file_date.poz);
                WriteInteger(Application.StartupPath + "\\Settings.ini", "File Name", "Time", file_time.poz);
                WriteInteger(Application.StartupPath + "\\Settings.ini", "File Name", "Counter", file_counter.poz);
            }
            catch (Exception e)
            {
                LogFile.LogFileClass.writeLogFile(e, "Write File Name Settings");
            }

            try
            {
                // Writes the backing fields directly, so the timer is left untouched while saving.
                WriteBool(Application.StartupPath + "\\Settings.ini", "Auto Refresh", "Use", autoRefreshUse);
                WriteInteger(Application.StartupPath + "\\Settings.ini", "Auto Refresh", "Seconds", autoRefreshSeconds);
            }
            catch (Exception e)
            {
                LogFile.LogFileClass.writeLogFile(e, "Write Auto Refresh Settings");
            }

        }

        /// <summary>
        /// Returns true as soon as any entry has its flag set; an empty list or one with all flags
        /// cleared gives false.
        /// </summary>
        public static bool autoCaptureOn()
        {
            foreach (autoCaptureProcess temp in autoCaptureList)
            {
                if (temp.autoCapture == true)
                    return true;
            }

            return false;
        }
    }
}
