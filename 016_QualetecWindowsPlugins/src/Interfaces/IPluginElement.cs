using Qualetec.Windows.Plugins.Conditions;

namespace Qualetec.Windows.Plugins.Interfaces
{
    /// <summary>
    /// Something a plugin adds to a provider (a form, a manager or the main window), with the
    /// conditions under which it is added.
    /// </summary>
    public interface IPluginElement
    {
        string PluginProvider { get; set; }

        bool InsertElement { get; set; }

        PluginConditions Conditions { get; }
    }
}
