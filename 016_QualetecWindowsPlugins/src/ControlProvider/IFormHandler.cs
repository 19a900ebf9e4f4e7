using System.Windows.Forms;

namespace Qualetec.Windows.Plugins.ControlProvider
{
    /// <summary>
    /// The form a plugin element is placed on, as plugin code sees it.
    /// </summary>
    public interface IFormHandler
    {
        Control.ControlCollection Controls { get; }

        event FormClosingEventHandler FormClosing;

        object CustomProperty(string propertyName);
    }
}
