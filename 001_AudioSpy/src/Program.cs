using System;
using System.Windows.Forms;
using LogFile;

namespace AudioSpy
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            LogFileClass.useLogFiles = true;
            Application.EnableVisualStyles();
            Application.Run(new Form1());
        }
    }
}
