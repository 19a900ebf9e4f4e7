/*
 * The navigation bar elements a plugin contributes, empty when the plugin is created.
 */
namespace Qualetec.Windows.Plugins
{
    using System.Collections.Generic;

    public class PluginNavigationBars : List<Interfaces.IPluginNavigationBar>
    {
       
    }
}
