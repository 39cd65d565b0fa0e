/*
 * Types for reporting low-level mouse hook events: MouseState lays out the native hook data, and
 * MouseHookedEventArgs exposes a copy of it together with its message. The mouse-data word is read
 * in two ways, as wheel data or as extra-button data, depending on the message.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
namespace VenusGraphController.UserControllers
{
    /// <summary>
    /// Event data built from a message and a copied MouseState; every property reads from that
    /// copy.
    /// </summary>
    public class MouseHookedEventArgs : EventArgs
    {
        MouseMessage message;
        MouseState state;

        internal MouseHookedEventArgs(MouseMessage message,
            ref MouseState state)
        {
            this.message = message;
            this.state = state;
        }

        public MouseMessage Message
        {
            get { return this.message; }
        }

        public Point Point
        {
            get { return this.state.Point; }
        }

        public WheelData WheelData
        {
            get { return this.state.WheelData; }
        }

        public XButtonData XButtonData
        {
            get { return this.state.XButtonData; }
        }
    }
    public delegate void MouseHookedEventHandler(object sender,
        MouseHookedEventArgs e);

    public enum MouseMessage
    {
        /// <summary>
        /// The values are the Windows mouse window-message codes, so a hook's message parameter can
        /// be cast straight to this enum.
        /// </summary>
        Move = 0x0200,
        LDown = 0x0201,
        LUp = 0x0202,
        RDown = 0x0204,
        RUp = 0x0205,
        MDown = 0x0207,
        MUp = 0x0208,
        Wheel = 0x020A,
        XDown = 0x020B,
        XUp = 0x020C,
    }

    public enum WheelDirection
    {
        None = 0,
        Forward = 1,
        Backward = -1,
    }

    public struct WheelData
    {
        /// <summary>
        /// The wheel value sits in the high 16 bits of State, and the arithmetic shift keeps its
        /// sign; e.g. a high word of -120 gives Backward and WheelDelta 120, but not IsOneWheel,
        /// since only +120 matches.
        /// </summary>
        public static readonly int OneWheel = 120;     // ==WHEEL_DELTA
        public int State;

        public int WheelDelta
        {
            get
            {
                int wd = this.State >> 16;
                if (wd < 0) return -wd;
                return wd;
            }
        }

        public bool IsOneWheel
        {
            get { return ((this.State >> 16) == OneWheel); }
        }

        public WheelDirection Direction
        {
            get
            {
                int dir = this.State >> 16;
                if (dir == 0) return WheelDirection.None;
                else if (dir > 0) return WheelDirection.Forward;
                else return WheelDirection.Backward;
            }
        }
    }
    public struct XButtonData
    {
        public int State;

        /// <summary>
        /// The high word names the extra button, 1 or 2.
        /// </summary>
        public int ControlledButton
        {
            get { return (this.State >> 16); }
        }

        public bool IsXButton1
        {
            get { return ((this.State >> 16) == 1); }
        }

        public bool IsXButton2
        {
            get { return ((this.State >> 16) == 2); }
        }
    }
    internal struct MouseStateFlag
    {
        public int Flag;
        public bool IsInjected
        {
            // Bit 0 of the flags marks an injected (synthesized) event; the setter changes only
            // that bit.
            get { return ((this.Flag & 1) != 0); }
            set
            {
                this.Flag = (value ?
                    this.Flag | 1 : this.Flag & ~1);
            }
        }
    }

    /// <summary>
    /// The explicit offsets match the native layout: point at 0, mouse data at 8 (shared by
    /// WheelData and XButtonData), flags at 12, time at 16 and extra info at 20.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    internal struct MouseState
    {
        [FieldOffset(0)]
        public Point Point;
        [FieldOffset(8)]
        public WheelData WheelData;
        [FieldOffset(8)]
        public XButtonData XButtonData;
        [FieldOffset(12)]
        public MouseStateFlag Flag;
        [FieldOffset(16)]
        public int Time;
        [FieldOffset(20)]
        public IntPtr ExtraInfo;
    }
}
