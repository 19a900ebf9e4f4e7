/*
 * Providers keyed by name, matched against each element's PluginProvider value.
 */
namespace Qualetec.Windows.Plugins
{
    using System.Collections.Generic;
    using Qualetec.Windows.Plugins.Interfaces;

    public class PluginProviders : Dictionary<string, IPluginProvider>
    {
        
    }
}
