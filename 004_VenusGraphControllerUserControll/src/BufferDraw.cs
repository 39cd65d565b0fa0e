using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace VenusGraphController.UserControllers
{
    internal static class BufferDraw
    {
        /// <summary>
        /// Field layout mirrors the native PAINTSTRUCT, so order and count must not change.
        /// </summary>
        private struct PAINTSTRUCT
        {
            public IntPtr hdc;
            public bool fErase;
            public int rcPaint_left;
            public int rcPaint_top;
            public int rcPaint_right;
            public int rcPaint_bottom;
            public bool fRestore;
            public bool fIncUpdate;
            public int reserved1;
            public int reserved2;
            public int reserved3;
            public int reserved4;
            public int reserved5;
            public int reserved6;
            public int reserved7;
            public int reserved8;
        }
        private const int WM_PAINT = 0x000F;

        [DllImport("user32.dll")]
        private static extern IntPtr BeginPaint(HandleRef hWnd, ref PAINTSTRUCT lpPaint);

        [DllImport("user32.dll")]
        private static extern bool EndPaint(HandleRef hWnd, ref PAINTSTRUCT lpPaint);

        public static void Draw(
            Control ctrl,
            Message org,
            WndProc wndProc,
            int width, int height,
            Action<Graphics> customDraw)
        {
            using (var image = new Bitmap(width, height))
            {
                using (var graphics = Graphics.FromImage(image))
                {
                    // The control's own painting runs against the bitmap's DC by sending it a
                    // synthetic WM_PAINT whose WParam carries that DC.
                    var hdc = graphics.GetHdc();
                    var msg = Message.Create(org.HWnd, WM_PAINT, hdc, IntPtr.Zero);
                    wndProc.Invoke(ref msg);
                    // The DC must be released before customDraw uses the Graphics; drawing through
                    // it while the HDC is held fails.
                    graphics.ReleaseHdc();
                    customDraw(graphics);
                }
                // A zero WParam means the system supplied no device context, so one must be
                // obtained with BeginPaint; otherwise WParam is the target DC and is drawn into
                // directly.
                if (org.WParam == IntPtr.Zero)
                {
                    //origから来たWM_PAINTにはDCが入っていない
                    var handle = new HandleRef(ctrl, org.HWnd);
                    var ps = new PAINTSTRUCT();
                    var hdc = BeginPaint(handle, ref ps);
                    using (var graphics = Graphics.FromHdc(hdc))
                    {
                        graphics.DrawImage(image, 0, 0);
                    }
                    // EndPaint must pair with BeginPaint, even after drawing, or the update region
                    // stays invalid and painting repeats.
                    EndPaint(handle, ref ps);
                }
                else
                {
                    using (var graphics = Graphics.FromHdc(org.WParam))
                    {
                        graphics.DrawImage(image, 0, 0);
                    }
                }
            }
        }
    }
}
