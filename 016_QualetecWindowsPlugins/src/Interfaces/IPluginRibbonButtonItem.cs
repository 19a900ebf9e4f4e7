/*
 * A ribbon button item with settable text, image and bounds, plus a mouse-click handler it
 * implements itself.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Qualetec.Windows.Plugins.Interfaces
{
    public interface IPluginRibbonButtonItem : IPluginItem
    {
        string Text { get; set; }

        Image Image { get; set; }

        Rectangle Bounds { get; set; }

        void OnClick(object sender, MouseEventArgs e);
    }
}
