/*
 * Loads a group's plugins instead of storing the group itself. Add looks for the group's folder
 * under the startup path and, if the folder exists, loads every matching assembly in it through
 * General.MyPlugins, tagged with this group.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Qualetec.Windows.Plugins
{
    public class PluginGroups : Dictionary<string, PluginGroup>
    {
        public void Add(PluginGroup group)
        {
            string PluginsPath = Path.Combine(Application.StartupPath, group.RelativePath);
            if (Directory.Exists(PluginsPath))
            {
                // Only the folder's top level is searched; a missing folder adds nothing.
                string[] assemblyNames = Directory.GetFiles(PluginsPath, "Qualetec.Plugins.*.dll");
                foreach (string assemblyName in assemblyNames)
                    General.MyPlugins.Load(assemblyName, group);
            }
        }
    }
}
