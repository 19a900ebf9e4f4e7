using Qualetec.Windows.Plugins.EventArgs;

namespace Qualetec.Windows.Plugins.Interfaces
{
    /// <summary>
    /// Controls a plugin adds into the control named ControlProvider on the provider's form.
    /// </summary>
    public interface IPluginExtension : IPluginElement
    {
        string ControlProvider { get; }

        PluginItems ExtensionItems { get; }

        void Clear();

        void InitExtension(InitExtensionArgs oInitArgs);
    }
}
