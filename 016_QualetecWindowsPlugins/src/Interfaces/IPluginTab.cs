namespace Qualetec.Windows.Plugins.Interfaces
{
    /// <summary>
    /// Tab pages a plugin adds to the TabControl named ParentTabName on the provider's form.
    /// </summary>
    public interface IPluginTab : IPluginElement
    {
        PluginItems TabItems { get; }

        string ParentTabName { get; }
    }
}
