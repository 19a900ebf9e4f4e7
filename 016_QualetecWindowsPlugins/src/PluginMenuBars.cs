/*
 * The menu bar elements a plugin contributes, empty when the plugin is created.
 */
using System.Collections.Generic;

namespace Qualetec.Windows.Plugins
{
    public class PluginMenuBars : List<Interfaces.IPluginMenuBar>
    {
    }
}
