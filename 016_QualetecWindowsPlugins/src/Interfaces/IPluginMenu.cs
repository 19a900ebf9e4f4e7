/*
 * A plugin element that supplies menu items, where they go relative to named entries, and a
 * not-found switch.
 */
namespace Qualetec.Windows.Plugins.Interfaces
{
    public interface IPluginMenu : IPluginElement
    {
        string InsertLocation { get; }

        string InsertBefore { get; }

        string InsertAfter { get; }

        bool InsertMenuIfNotFound { get; }

        PluginItems MenuItems { get; }
    }
}
