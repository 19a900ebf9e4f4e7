namespace Qualetec.Windows.Plugins.Interfaces
{
    /// <summary>
    /// Registered in General.MyPluginProviders under its name; told of each plugin that has
    /// elements for it as the plugin loads.
    /// </summary>
    public interface IPluginProvider
    {
        void ProviderInitialise(Plugin plugin);

        void ProviderFinalise(Plugin plugin);
    }
}
