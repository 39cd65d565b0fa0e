/*
 * Plays a WAV file with SoundPlayer and estimates progress from wall-clock time since Play, polled
 * every 100 ms by a Windows Forms timer, so the events arrive on the UI thread. The length is
 * computed once in the constructor from the file header and size.
 */
using System;
using System.IO;
using System.Media;
using System.Windows.Forms;

namespace VenusGraphController.UserControllers
{
    /// <summary>
    /// ボイスメモ(WAV ファイル)の再生。再生中は位置の変化を通知し、最後まで再生すると Done を通知する。
    /// Played は再生済みの割合(0～1)。
    /// </summary>
    internal class DirectSoundPlayer : IDisposable
    {
        private readonly SoundPlayer player;
        private readonly Timer timer = new Timer { Interval = 100 };
        private readonly TimeSpan duration;
        private DateTime started;

        public event Action ChangePosition;
        public event Action Done;

        public DirectSoundPlayer(string path)
        {
            player = new SoundPlayer(path);
            using (var reader = new BinaryReader(File.OpenRead(path)))
            {
                // In a canonical WAV header the 32-bit value at byte 28 is the byte rate, and the
                // audio data is taken as everything after the 44-byte header.
                reader.BaseStream.Position = 28;
                var bytesPerSecond = reader.ReadInt32();
                // Example: a 1,764,044-byte file with byte rate 176,400 gives 1,764,000 / 176,400
                // = 10 s; the Max calls keep a short file at 0 and avoid dividing by zero.
                duration = TimeSpan.FromSeconds((double)Math.Max(0, reader.BaseStream.Length - 44) / Math.Max(1, bytesPerSecond));
            }
            timer.Tick += Timer_Tick;
        }

        public double Played { get; private set; }

        public void Play()
        {
            player.Play();
            started = DateTime.Now;
            Played = 0;
            timer.Start();
        }

        public void Stop()
        {
            timer.Stop();
            player.Stop();
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            // Example: 5 s after Play on a 10 s file gives 0.5; the value is capped at 1, and a
            // zero duration reports 1 on the first tick.
            Played = duration.Ticks == 0 ? 1 : Math.Min(1, (double)(DateTime.Now - started).Ticks / duration.Ticks);
            if (ChangePosition != null) ChangePosition();
            // On reaching the end the timer stops before Done, so Done is raised once per Play;
            // Stop never raises it.
            if (Played >= 1)
            {
                timer.Stop();
                if (Done != null) Done();
            }
        }

        public void Dispose()
        {
            Stop();
            timer.Dispose();
            player.Dispose();
        }
    }
}
