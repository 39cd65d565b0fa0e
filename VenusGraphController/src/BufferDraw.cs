/*
 * Paints a caller's drawing over a control: the drawing is first rendered into an off-screen
 * bitmap, then the control's handler processes the original message, and finally the bitmap is
 * copied onto the control at its top-left corner.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace VenusGraphController.UserControllers
{
    internal static class BufferDraw
    {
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

        /// <summary>
        /// Width and height must be positive, or the Bitmap constructor throws; the bitmap starts
        /// fully transparent, so pixels customDraw leaves untouched let the handler's output show
        /// through.
        /// </summary>
        public static void Draw(
            Control ctrl,
            Message org,
            WndProc wndProc,
            int width, int height,
            Action<Graphics> customDraw)
        {
            using (var image = new Bitmap(width, height))
            {
                // Disposing this Graphics before the bitmap is used flushes customDraw's output
                // into it.
                using (var graphics = Graphics.FromImage(image))
                {
                    customDraw(graphics);
                }
                // The control's own WM_PAINT runs first, so its update region is validated; the
                // buffered drawing is then copied over it in one step.
                wndProc.Invoke(ref org);
                // This Graphics covers the whole client area, so the overlay is not clipped to the
                // update region.
                using (var graphics = ctrl.CreateGraphics())
                {
                    graphics.DrawImage(image, 0, 0);
                }
            }
        }
    }
}
