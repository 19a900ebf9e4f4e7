namespace Qualetec.Windows.Plugins.EventArgs
{
    public delegate void InitializePluginEventHandler(object sender, PluginInitializationArgs e);

    public delegate void AddingPluginEventHandler(object sender, PluginEventArgs e);

    public delegate void AddedPluginEventHandler(object sender, PluginEventArgs e);

    /// <summary>
    /// A plugin being added, and the file it came from.
    /// </summary>
    public class PluginEventArgs : System.EventArgs
    {
        public PluginEventArgs(Plugin plugin, string fileName)
        {
            Plugin = plugin;
            FileName = fileName;
        }

        public Plugin Plugin { get; private set; }

        public string FileName { get; private set; }
    }

    /// <summary>
    /// The plugin file about to be loaded: number Index (from 1) of Count.
    /// </summary>
    public class PluginInitializationArgs : System.EventArgs
    {
        public PluginInitializationArgs(string fileName, int index, int count)
        {
            FileName = fileName;
            Index = index;
            Count = count;
        }

        public string FileName { get; private set; }

        public int Index { get; private set; }

        public int Count { get; private set; }
    }

    /// <summary>
    /// Passed to PluginExtension.InitExtension; carries nothing yet.
    /// </summary>
    public class InitExtensionArgs : System.EventArgs
    {
    }
}
