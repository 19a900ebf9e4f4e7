using Qualetec.Windows.Plugins.ControlProvider;

namespace Qualetec.Windows.Plugins.Interfaces
{
    /// <summary>
    /// A plugin control that is told the form it was placed on.
    /// </summary>
    public interface IPluginControl
    {
        IFormHandler FormHandler { set; }
    }
}
