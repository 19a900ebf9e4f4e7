/*
 * A tab page item with a title, placement after a named tab or at a position, and a fill flag.
 */
namespace Qualetec.Windows.Plugins.Interfaces
{
    public interface IPluginTabPage : IPluginItem
    {
        string Title { get; }

        string InsertAfterTabPageText { get; }

        int InsertPosition { get; }

        bool FillTabPage { get; }
    }
}
