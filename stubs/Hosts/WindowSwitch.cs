// Stand-in for the Windows calls that bring a process's window to the front: hands on to xdotool,
// which raises and focuses the window whose _NET_WM_PID is the process's id.
using System.Diagnostics;

namespace Hosts
{
    public static class WindowSwitch
    {
        public static void BringToFront(int processId)
        {
            ProcessStartInfo info = new ProcessStartInfo("xdotool", "search --onlyvisible --pid " + processId + " windowraise windowfocus");
            info.UseShellExecute = false;
            using (Process xdotool = Process.Start(info))
            {
                xdotool.WaitForExit();
            }
        }
    }
}
