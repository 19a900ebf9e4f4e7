/*
 * Declares the native calls, structures and flags used to read a window's bounds, get a device
 * context over the whole window, reposition or redraw the window, and read the desktop
 * colorization colour. The flags are bit values combined with bitwise OR; for example, SWP_NOSIZE
 * | SWP_NOMOVE | SWP_FRAMECHANGED is 0x0001 | 0x0002 | 0x0020 = 0x0023.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Qualetec.Windows.Forms
{
    /// <summary>
    /// The user32 and dwmapi calls, structures and constants QualetecForm paints its frame with.
    /// </summary>
    internal static class WinApi
    {
        /// <summary>
        /// IntPtr forms of 1 and 0, for native results that expect a pointer-sized boolean.
        /// </summary>
        public static readonly IntPtr TRUE = new IntPtr(1);
        public static readonly IntPtr FALSE = IntPtr.Zero;

        public const int SWP_NOSIZE = 0x0001;
        public const int SWP_NOMOVE = 0x0002;
        public const int SWP_NOZORDER = 0x0004;
        public const int SWP_NOACTIVATE = 0x0010;
        public const int SWP_FRAMECHANGED = 0x0020;
        public const int SWP_NOOWNERZORDER = 0x0200;

        public const int RDW_INVALIDATE = 0x0001;
        public const int RDW_UPDATENOW = 0x0100;
        public const int RDW_FRAME = 0x0400;

        /// <summary>
        /// Sequential layout keeps the four ints in Win32 order, so the struct marshals as a native
        /// RECT.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;

            public Rectangle ToRectangle()
            {
                // FromLTRB turns the edges into a width and a height; Left 10 and Right 110 give a
                // Rectangle 100 wide.
                return Rectangle.FromLTRB(Left, Top, Right, Bottom);
            }

            public static RECT FromRectangle(Rectangle rectangle)
            {
                return new RECT { Left = rectangle.Left, Top = rectangle.Top, Right = rectangle.Right, Bottom = rectangle.Bottom };
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct NCCALCSIZE_PARAMS
        {
            /// <summary>
            /// The field order matches the native NCCALCSIZE_PARAMS, whose first rectangle also
            /// returns the new client area in WM_NCCALCSIZE.
            /// </summary>
            public RECT rectProposed;
            public RECT rectBeforeMove;
            public RECT rectClientBeforeMove;
            public IntPtr lppos;
        }

        [DllImport("user32.dll")]
        public static extern bool GetWindowRect(IntPtr hWnd, ref RECT rect);

        /// <summary>
        /// The DC covers the whole window, frame included, and must be released with ReleaseDC.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr GetWindowDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        [DllImport("user32.dll")]
        public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, int flags);

        [DllImport("user32.dll")]
        public static extern bool RedrawWindow(IntPtr hWnd, IntPtr lprcUpdate, IntPtr hrgnUpdate, int flags);

        /// <summary>
        /// Returns an HRESULT, 0 on success; the colour comes back as a 32-bit ARGB value in
        /// pcrColorization.
        /// </summary>
        [DllImport("dwmapi.dll")]
        public static extern int DwmGetColorizationColor(ref int pcrColorization, ref int pfOpaqueBlend);
    }
}
