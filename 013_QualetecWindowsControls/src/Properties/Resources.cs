using System.Drawing;
using System.Drawing.Drawing2D;

namespace Qualetec.Windows.Controls.Properties
{
    /// <summary>
    /// Images the controls show. No resource file came with the controls, so the images are drawn.
    /// </summary>
    internal static class Resources
    {
        private static Bitmap _progress2;

        /// <summary>
        /// The busy mark a list shows while it loads: an open ring.
        /// </summary>
        internal static Bitmap progress2
        {
            get
            {
                if (_progress2 == null)
                {
                    _progress2 = new Bitmap(16, 16);
                    using (var graphics = Graphics.FromImage(_progress2))
                    using (var pen = new Pen(SystemColors.Highlight, 2))
                    {
                        graphics.SmoothingMode = SmoothingMode.AntiAlias;
                        graphics.DrawArc(pen, 2, 2, 11, 11, 0, 270);
                    }
                }
                return _progress2;
            }
        }
    }
}
