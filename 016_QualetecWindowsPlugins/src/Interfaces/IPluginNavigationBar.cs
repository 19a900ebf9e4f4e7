/*
 * A plugin element for a navigation bar entry: caption and description, image, before/after
 * anchors, a selected flag and a settable related control.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Qualetec.Windows.Plugins.Interfaces
{
    public interface IPluginNavigationBar : IPluginElement
    {
        string Caption { get; }

        string CaptionDescription { get; }

        string InsertBefore { get; }

        string InsertAfter { get; }

        bool IsSelected { get; }

        Control RelatedControl { get; set; }

        Image Image { get; }
    }
}
