using Hosts;

namespace audioDriver
{
    /// <summary>
    /// Tells whether the capture driver is installed and running.
    /// </summary>
    public class testAudioDriver
    {
        public static bool testDriver()
        {
            return CaptureDriver.IsInstalled();
        }

        public static bool isDriverRunning()
        {
            return CaptureDriver.IsRunning();
        }
    }
}
