using System.Drawing;
using System.Drawing.Drawing2D;

namespace Qualetec.Windows.Desktop.Controls.Properties
{
    /// <summary>
    /// Images of the combo menus. No resource file came with the controls, so the images are drawn.
    /// </summary>
    internal static class Resources
    {
        private static Bitmap _add, _edit, _delete;

        /// <summary>
        /// A green plus.
        /// </summary>
        internal static Bitmap tsbAdd_Image
        {
            get { return _add ?? (_add = Draw(System.Drawing.Color.ForestGreen, new[] { new Point(8, 2), new Point(8, 14) }, new[] { new Point(2, 8), new Point(14, 8) })); }
        }

        /// <summary>
        /// A slanted pen stroke.
        /// </summary>
        internal static Bitmap tsbEdit_Image
        {
            get { return _edit ?? (_edit = Draw(System.Drawing.Color.SteelBlue, new[] { new Point(3, 13), new Point(13, 3) })); }
        }

        /// <summary>
        /// A red cross.
        /// </summary>
        internal static Bitmap tsbDelete_Image
        {
            get { return _delete ?? (_delete = Draw(System.Drawing.Color.Firebrick, new[] { new Point(3, 3), new Point(13, 13) }, new[] { new Point(13, 3), new Point(3, 13) })); }
        }

        private static Bitmap Draw(System.Drawing.Color color, params Point[][] strokes)
        {
            var image = new Bitmap(16, 16);
            using (var graphics = Graphics.FromImage(image))
            using (var pen = new Pen(color, 2))
            {
                graphics.SmoothingMode = SmoothingMode.AntiAlias;
                foreach (var stroke in strokes)
                    graphics.DrawLine(pen, stroke[0], stroke[1]);
            }
            return image;
        }
    }
}
