/*
 * Marker interface for the sync window manager; it adds nothing to IWindowManager.
 */
using Qualetec.Windows.Interfaces;

namespace Qualetec.Plugins.Marketing.Managers
{
    public interface ISyncManager : IWindowManager
    {
    }
}
