// Stand-in for WPF's media player (System.Windows.Duration, System.Windows.Media.MediaPlayer),
// which Mono doesn't have. It makes no sound: it reads the WAV file's length, lets Position follow
// the clock while it plays, and raises MediaEnded once at the end on the thread that created it.
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

namespace System.Windows
{
    public struct Duration
    {
        public Duration(TimeSpan timeSpan)
        {
            TimeSpan = timeSpan;
        }

        /// <summary>
        /// Always set here, unlike WPF's Duration, whose TimeSpan throws for Automatic.
        /// </summary>
        public TimeSpan TimeSpan { get; private set; }
    }
}

namespace System.Windows.Media
{
    public class MediaPlayer
    {
        private readonly SynchronizationContext context = SynchronizationContext.Current ?? new SynchronizationContext();
        private readonly Stopwatch clock = new Stopwatch();
        private TimeSpan length;
        private Timer endTimer;

        public event EventHandler MediaEnded;

        public Duration NaturalDuration { get { return new Duration(length); } }

        public TimeSpan Position { get { return clock.Elapsed < length ? clock.Elapsed : length; } }

        /// <summary>
        /// This reads the length at once and always has it ready. WPF's Open loads asynchronously,
        /// and NaturalDuration has no TimeSpan until MediaOpened is raised.
        /// </summary>
        public void Open(Uri source)
        {
            Stop();
            length = TimeSpan.Zero;
            using (BinaryReader reader = new BinaryReader(File.OpenRead(source.LocalPath)))
            {
                uint bytesPerSecond = 0;
                reader.ReadBytes(12);
                while (reader.BaseStream.Length - reader.BaseStream.Position >= 8)
                {
                    string chunk = Encoding.ASCII.GetString(reader.ReadBytes(4));
                    uint size = reader.ReadUInt32();
                    long next = reader.BaseStream.Position + size;
                    if (chunk == "fmt ")
                    {
                        reader.ReadBytes(8);
                        bytesPerSecond = reader.ReadUInt32();
                    }
                    else if (chunk == "data" && bytesPerSecond > 0)
                    {
                        length = TimeSpan.FromSeconds((double)size / bytesPerSecond);
                        break;
                    }
                    reader.BaseStream.Position = next;
                }
            }
        }

        public void Play()
        {
            Timer timer = null;
            timer = new Timer(state => context.Post(ended, timer));
            endTimer = timer;
            clock.Start();
            timer.Change(length - Position, Timeout.InfiniteTimeSpan);
        }

        public void Stop()
        {
            if (endTimer != null) endTimer.Dispose();
            endTimer = null;
            clock.Reset();
        }

        private void ended(object timer)
        {
            if (timer != endTimer) return;
            endTimer.Dispose();
            endTimer = null;
            clock.Stop();
            if (MediaEnded != null) MediaEnded(this, EventArgs.Empty);
        }
    }
}
