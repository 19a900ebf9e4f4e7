/*
 * Items keyed by their Name. Adding an item whose name is already present throws, as
 * Dictionary.Add does.
 */
using System.Collections.Generic;
using Qualetec.Windows.Plugins.Builder;
using Qualetec.Windows.Plugins.Interfaces;

namespace Qualetec.Windows.Plugins
{
    public class PluginItems : Dictionary<string, IPluginItem>
    {

        public void Add(IPluginItem pluginItem)
        {
            base.Add(pluginItem.Name, pluginItem);
        }

    }
}
