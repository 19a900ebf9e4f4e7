using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace Qualetec.Windows.Controls
{
    /// <summary>
    /// Runs control work on the user-interface thread and switches a control's drawing off and on.
    /// </summary>
    public static class ControlHelper
    {
        private const int WM_SETREDRAW = 0x000B;

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, Int32 msg, IntPtr wp, IntPtr lp);

        private static SynchronizationContext _uiContext;

        /// <summary>
        /// Calls the callback with state and returns when it has run: through the Windows Forms
        /// context of the UI thread once one has been seen, otherwise directly on this thread.
        /// </summary>
        public static void SynchronizeContext(SendOrPostCallback callback, object state)
        {
            if (_uiContext == null && SynchronizationContext.Current is WindowsFormsSynchronizationContext)
                _uiContext = SynchronizationContext.Current;

            if (_uiContext == null || _uiContext == SynchronizationContext.Current)
                callback(state);
            else
                _uiContext.Send(callback, state);
        }

        public static void SuspendDrawing(Control control)
        {
            if (control != null && control.IsHandleCreated)
                SendMessage(control.Handle, WM_SETREDRAW, IntPtr.Zero, IntPtr.Zero);
        }

        public static void ResumeDrawing(Control control)
        {
            if (control != null && control.IsHandleCreated)
            {
                SendMessage(control.Handle, WM_SETREDRAW, new IntPtr(1), IntPtr.Zero);
                control.Refresh();
            }
        }
    }
}
