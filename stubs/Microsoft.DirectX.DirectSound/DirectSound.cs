// Stand-in for Managed DirectX DirectSound: a silent playback device. A SecondaryBuffer keeps the
// bytes written to it; while playing, its play position advances with elapsed time at the format's
// bytes per second, and each registered notification offset it passes sets its event handle.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32.SafeHandles;

namespace Microsoft.DirectX.DirectSound
{
    public enum WaveFormatTag : short { Pcm = 1 }

    public enum CooperativeLevel { Normal = 1, Priority = 2 }

    [Flags]
    public enum BufferDescriptionFlags
    {
        ControlPositionNotify = 0x100,
        GetCurrentPosition2 = 0x10000,
        GlobalFocus = 0x8000
    }

    [Flags]
    public enum BufferPlayFlags { Default = 0, Looping = 1 }

    [Flags]
    public enum LockFlag { None = 0 }

    public struct WaveFormat
    {
        public WaveFormatTag FormatTag { get; set; }
        public short Channels { get; set; }
        public int SamplesPerSecond { get; set; }
        public int AverageBytesPerSecond { get; set; }
        public short BlockAlign { get; set; }
        public short BitsPerSample { get; set; }
    }

    public struct BufferPositionNotify
    {
        public int Offset;
        public IntPtr EventNotifyHandle;
    }

    public class BufferDescription
    {
        public WaveFormat Format { get; set; }
        public int BufferBytes { get; set; }
        public BufferDescriptionFlags Flags { get; set; }
    }

    public class BufferCaps
    {
        public int BufferBytes { get; internal set; }
    }

    public static class DSoundHelper
    {
        public static readonly Guid DefaultPlaybackDevice = new Guid("def00000-9c6d-47ed-aaf1-4dda8f2b5c03");
    }

    /// <summary>The default entry and the one stand-in device.</summary>
    public class DevicesCollection
    {
        /// <summary>
        /// Fixed at 2 here, while DirectSound enumerates the output devices actually present.
        /// </summary>
        public int Count { get { return 2; } }
    }

    public class Device : IDisposable
    {
        /// <summary>
        /// The GUID is ignored and no device is opened, so nothing is ever heard, unlike
        /// DirectSound, which plays through the chosen device.
        /// </summary>
        public Device(Guid deviceGuid)
        {
        }

        /// <summary>
        /// Has no effect here; in DirectSound it sets how the device is shared with other
        /// applications for the owner window.
        /// </summary>
        public void SetCooperativeLevel(Control owner, CooperativeLevel level)
        {
        }

        public void Dispose()
        {
        }
    }

    public class SecondaryBuffer : IDisposable
    {
        readonly byte[] data;
        readonly int bytesPerSecond;
        readonly Stopwatch clock = new Stopwatch();
        readonly object sync = new object();
        readonly List<BufferPositionNotify> notifications = new List<BufferPositionNotify>();
        System.Threading.Timer timer;
        int startPosition;
        long passedBytes;
        bool looping;

        public SecondaryBuffer(BufferDescription desc, Device parent)
        {
            data = new byte[desc.BufferBytes];
            bytesPerSecond = desc.Format.AverageBytesPerSecond;
            Caps = new BufferCaps { BufferBytes = desc.BufferBytes };
        }

        public BufferCaps Caps { get; private set; }

        /// <summary>The play position: the start position plus the bytes played since Play.</summary>
        public int PlayPosition
        {
            get { lock (sync) return (int)((startPosition + PlayedBytes()) % data.Length); }
        }

        public void Write(int bufferStartingLocation, Array source, LockFlag flag)
        {
            lock (sync)
            {
                var bytes = (byte[])source;
                for (int i = 0; i < bytes.Length; i++)
                    data[(bufferStartingLocation + i) % data.Length] = bytes[i];
            }
        }

        public void SetCurrentPosition(int newPosition)
        {
            lock (sync)
            {
                startPosition = newPosition % data.Length;
                passedBytes = 0;
                if (clock.IsRunning) clock.Restart(); else clock.Reset();
            }
        }

        public void Play(int priority, BufferPlayFlags flags)
        {
            lock (sync)
            {
                looping = (flags & BufferPlayFlags.Looping) != 0;
                if (clock.IsRunning) return;
                clock.Start();
                timer = new System.Threading.Timer(_ => Tick(), null, 10, 10);
            }
        }

        public void Stop()
        {
            lock (sync)
            {
                if (!clock.IsRunning) return;
                startPosition = (int)((startPosition + PlayedBytes()) % data.Length);
                passedBytes = 0;
                clock.Reset();
                timer.Dispose();
                timer = null;
            }
        }

        long PlayedBytes()
        {
            long played = clock.ElapsedTicks * bytesPerSecond / Stopwatch.Frequency;
            // Without Looping the position stops at the buffer's end while the clock and timer
            // keep running; a DirectSound buffer stops playing by itself at that point.
            return looping ? played : Math.Min(played, data.Length - startPosition);
        }

        /// <summary>Sets the handle of every notification offset passed since the last tick.</summary>
        void Tick()
        {
            var toSet = new List<IntPtr>();
            lock (sync)
            {
                if (!clock.IsRunning) return;
                long played = PlayedBytes();
                for (long b = passedBytes; b < played; b++)
                {
                    int position = (int)((startPosition + b) % data.Length);
                    foreach (var n in notifications)
                        if (n.Offset == position) toSet.Add(n.EventNotifyHandle);
                }
                passedBytes = played;
            }
            foreach (var handle in toSet)
                using (var e = new EventWaitHandle(false, EventResetMode.AutoReset) { SafeWaitHandle = new SafeWaitHandle(handle, false) })
                    e.Set();
        }

        internal void SetNotifications(BufferPositionNotify[] remove, BufferPositionNotify[] add)
        {
            lock (sync)
            {
                foreach (var p in remove) notifications.Remove(p);
                notifications.AddRange(add);
            }
        }

        public void Dispose()
        {
            Stop();
        }
    }

    public class Notify : IDisposable
    {
        readonly SecondaryBuffer buffer;
        BufferPositionNotify[] positions = new BufferPositionNotify[0];

        public Notify(SecondaryBuffer buffer)
        {
            this.buffer = buffer;
        }

        public void SetNotificationPositions(BufferPositionNotify[] positionArray)
        {
            // This stub does not check whether the buffer is stopped, while DirectSound rejects
            // new notification positions on a playing buffer.
            buffer.SetNotifications(positions, positionArray);
            positions = positionArray;
        }

        public void Dispose()
        {
            buffer.SetNotifications(positions, new BufferPositionNotify[0]);
            positions = new BufferPositionNotify[0];
        }
    }
}
