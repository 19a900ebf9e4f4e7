using System;
using System.Drawing;

namespace Qualetec.Windows.Forms
{
    /// <summary>
    /// The window frame to paint: a Graphics over the whole window, its bounds and the region to
    /// update (null for all of it).
    /// </summary>
    public class NonClientPaintEventArgs : EventArgs
    {
        public NonClientPaintEventArgs(Graphics graphics, Rectangle bounds, Region clipRegion)
        {
            Graphics = graphics;
            Bounds = bounds;
            ClipRegion = clipRegion;
        }

        public Graphics Graphics { get; private set; }

        public Rectangle Bounds { get; private set; }

        public Region ClipRegion { get; private set; }
    }

    /// <summary>
    /// Whether work handed to the form's thread is waited for (Send) or queued (Post).
    /// </summary>
    public enum ExecutionType
    {
        Synchronously,
        Asynchronously
    }
}
