/*
 * Registry of loaded plugins keyed by plugin name. Loading resolves a DLL path and loads the
 * assembly. It creates every concrete Plugin subclass in it and checks each one for a duplicate
 * name and a valid license. It then raises PluginAdding, runs PluginInitialize, expands group
 * plugins and applies group selection. Finally it initialises the plugin's providers and stores
 * the plugin. Providers come from General.MyPluginProviders, so they must be registered before
 * loading for their ProviderInitialise to be called. Group folders load through General.MyPlugins,
 * the shared instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Diagnostics;
using Qualetec.Windows.Plugins.Interfaces;
using Qualetec.Windows.Plugins.Builder;
using Qualetec.Windows.Plugins.EventArgs;

namespace Qualetec.Windows.Plugins
{
    public class Plugins : Dictionary<string, Plugin>
    {
        /// <summary>
        /// PluginGroups.Add loads a group's folder rather than storing the group, so adding through
        /// this property does not put an entry in it.
        /// </summary>
        private PluginGroups pluginGroups;
        private static Plugins plugins;

        /// <summary>
        /// Raised once per candidate file by LoadPlugins, before that file is loaded.
        /// </summary>
        public event InitializePluginEventHandler InitializingPlugin;
        /// <summary>
        /// Raised for each accepted plugin before its PluginInitialize runs.
        /// </summary>
        public event AddingPluginEventHandler PluginAdding;
        public event AddedPluginEventHandler PluginAdded;

        public Plugins()
        {
            pluginGroups = new PluginGroups();
            SetupTracing();
        }

        public PluginGroups PluginGroups
        {
            get
            {
                return pluginGroups;
            }
        }

        private void SetupTracing()
        {
        }

        /// <summary>
        /// Scans only the startup folder's top level for names that contain ".Plugins." and end in
        /// ".dll". The event gets a 1-based position and the total: with three files it reports 1
        /// of 3, 2 of 3 and 3 of 3. An exception from Load, such as a duplicate plugin name, ends
        /// the loop.
        /// </summary>
        public void LoadPlugins()
        {
            Trace.WriteLine("Load Qualetec Plugins", "Function");
            String spluginFilter = "*.Plugins.*.dll";
            string[] assemblyFileNames = Directory.GetFiles(Application.StartupPath, spluginFilter);
            if (assemblyFileNames != null)
            {
                Trace.WriteLine(String.Format("No. of plugins found for '{0}': {1}", spluginFilter, assemblyFileNames.Length), "Information");
                bool bCancel = false;
                int count = 1;
                foreach (string assemblyFileName in assemblyFileNames)
                {
                    if (InitializingPlugin != null)
                        InitializingPlugin(this, new PluginInitializationArgs(assemblyFileName, count, assemblyFileNames.Length));

                    Load(assemblyFileName);
                    count++;
                }
            }
        }

        /// <summary>
        /// Registers an already-created plugin with no file name and no group.
        /// </summary>
        public void Load(Plugin oPlugin)
        {
            ProcessPlugin(oPlugin);
        }


        public void Load(string assemblyName)
        {
            Load(assemblyName, null);
        }

        /// <summary>
        /// A bare file name such as "A.dll" has no directory part, so it is resolved against the
        /// startup path. A path that names a directory is used as given. Missing files and names
        /// whose last four characters are not ".dll", in any case, are silently ignored.
        /// </summary>
        internal void Load(string assemblyFileName, PluginGroup pluginGroup)
        {
            if (Path.GetDirectoryName(assemblyFileName) == "")
            {
                assemblyFileName = Path.Combine(Application.StartupPath, assemblyFileName);
            }
            if (File.Exists(assemblyFileName))
            {
                if (string.Equals(assemblyFileName.Substring(assemblyFileName.Length - 4, 4), ".dll", StringComparison.OrdinalIgnoreCase))
                {
                    Assembly assemblyCurrent = Assembly.LoadFile(assemblyFileName);

                    if (assemblyCurrent != null)
                    {
                        // The assembly is also loaded into the current AppDomain by its full name
                        // before its types are scanned.
                        AppDomain.CurrentDomain.Load(assemblyCurrent.GetName());
                        
                        ProcessPlugins(assemblyCurrent, assemblyFileName, pluginGroup);
                    }
                    
                }
            }
        }



        /// <summary>
        /// Types in this library itself are skipped. Every non-abstract class assignable to Plugin
        /// is created through CreateInstance with case-insensitive lookup, no arguments and
        /// non-public access allowed. Each such class therefore needs a parameterless constructor,
        /// which may be private; otherwise creation throws. One assembly can yield several plugins.
        /// </summary>
        private void ProcessPlugins(Assembly assembly, string assemblyFileName, PluginGroup pluginGroup)
        {
            Plugin oPlugin;
            Type types = typeof(Plugin);
            if (assembly.FullName != Assembly.GetExecutingAssembly().FullName)
            {
                foreach (Type type in assembly.GetTypes())
                {
                    if (types.IsAssignableFrom(type) && (!type.IsInterface && !type.IsAbstract))
                    {
                        oPlugin = (Plugin)assembly.CreateInstance(type.FullName, true, NewInstanceBindingFlags(), null, null, null, null);
                        ProcessPlugin(oPlugin, assemblyFileName, pluginGroup);
                    }
                }
            }
        }


        /// <summary>
        /// Fills in an empty file name and no group.
        /// </summary>
        private void ProcessPlugin(Plugin oPlugin)
        {
            ProcessPlugin(oPlugin, String.Empty);
        }

        private void ProcessPlugin(Plugin oPlugin, string assemblyName)
        {
            ProcessPlugin(oPlugin, assemblyName, null);
        }

        /// <summary>
        /// The order matters. Validation comes first, so a duplicate name throws before any event
        /// fires. PluginInitialize must run before group selection and provider initialisation,
        /// since both read the element collections it fills. The plugin is stored under its name
        /// last. IsValidPlugin returns true for null, so the null check here is what keeps null
        /// out.
        /// </summary>
        private void ProcessPlugin(Plugin plugin, string assemblyFileName, PluginGroup pluginGroup)
        {
            if (IsValidPlugin(plugin))
            {
                if (plugin != null)
                {
                    if (PluginAdding != null)
                        PluginAdding(this, new PluginEventArgs(plugin, assemblyFileName));
                    
                    plugin.PluginInitialize();

                    // A plugin that is itself a PluginGroup has its folder loaded at this point,
                    // before it is itself stored. The nested plugins go into General.MyPlugins.
                    PluginGroup group = plugin as PluginGroup;

                    if (group != null)
                    {
                        PluginGroups.Add(group);
                    }

                    // For plugins found in a group folder, the group's selection of this name
                    // overwrites InsertElement on menus, menu bars and tabs. Extensions and ribbon
                    // bars keep their own settings.
                    if (pluginGroup != null)
                    {
                        EnablePlugin(plugin, pluginGroup.IsPluginNameSelected(plugin.Name));
                        pluginGroup.Add(plugin);
                    }

                    ProviderInitialise(plugin);
                    Add(plugin.Name, plugin);
                }
            }
        }

        /// <summary>
        /// Ignores null. Without a group the plugin goes into this dictionary; with a group it goes
        /// only into the group.
        /// </summary>
        private void Add(Plugin oPlugin, PluginGroup oPluginGroup)
        {
            if (oPlugin != null)
            {
                if (oPluginGroup == null)
                    Add(oPlugin.Name, oPlugin);  // add to plugins
                else
                    oPluginGroup.Add(oPlugin);
            }
        }

        /// <summary>
        /// Visits menus, menu bars, tabs, extensions and ribbon bars in that order and calls
        /// ProviderInitialise on the providers they name. The Hashtable records provider names
        /// already handled for this plugin so each is called once per name. For menus and ribbon
        /// bars a name is recorded only when "*" or a registered provider matched. The other three
        /// lists record it even when nothing matched. A "*" entry and a specific name are separate
        /// keys: a menu with "*" and a tab with "A" call provider A twice. Entries must derive from
        /// PluginElement or the cast throws.
        /// </summary>
        private void ProviderInitialise(Plugin plugin)
        {
            Hashtable providers = new Hashtable();

            foreach (PluginElement PluginMenu in plugin.Menus)
            {
                if (!providers.Contains(PluginMenu.PluginProvider))
                {
					if (PluginMenu.PluginProvider == "*")
					{
						foreach (KeyValuePair<string, Interfaces.IPluginProvider> pair in General.MyPluginProviders)
							pair.Value.ProviderInitialise(plugin);
						providers.Add(PluginMenu.PluginProvider, "");
					}
					else if (General.MyPluginProviders.ContainsKey(PluginMenu.PluginProvider))
					{
						General.MyPluginProviders[PluginMenu.PluginProvider].ProviderInitialise(plugin);
						providers.Add(PluginMenu.PluginProvider, "");
					}
                }
            }

            foreach (PluginElement PluginMenuBar in plugin.MenuBars)
            {
                if (!providers.Contains(PluginMenuBar.PluginProvider))
                {
                    if (PluginMenuBar.PluginProvider == "*")
                    {
                        foreach (KeyValuePair<string, Interfaces.IPluginProvider> pair in General.MyPluginProviders)
                        {
                            Interfaces.IPluginProvider provider = pair.Value;
                            provider.ProviderInitialise(plugin);
                        }
                    }
                    else
                    {
                        if (General.MyPluginProviders.ContainsKey(PluginMenuBar.PluginProvider))
                            General.MyPluginProviders[PluginMenuBar.PluginProvider].ProviderInitialise(plugin);
                    }

                    providers.Add(PluginMenuBar.PluginProvider, ""); 
                }
            }

            foreach (PluginElement PluginTab in plugin.Tabs)
            {
                if (!providers.Contains(PluginTab.PluginProvider))
                {
                    if (PluginTab.PluginProvider == "*")
                    {
                        foreach (KeyValuePair<string, Interfaces.IPluginProvider> pair in General.MyPluginProviders)
                        {
                            Interfaces.IPluginProvider provider = pair.Value;
                            provider.ProviderInitialise(plugin);
                        }
                    }
                    else
                    {
                        if (General.MyPluginProviders.ContainsKey(PluginTab.PluginProvider))
                            General.MyPluginProviders[PluginTab.PluginProvider].ProviderInitialise(plugin);
                    } 
                    
                    providers.Add(PluginTab.PluginProvider, ""); 
                }
            }

            foreach (PluginElement PluginExtension in plugin.Extensions)
            {
                if (!providers.Contains(PluginExtension.PluginProvider))
				{
					if (PluginExtension.PluginProvider == "*")
					{
						foreach (KeyValuePair<string, Interfaces.IPluginProvider> pair in General.MyPluginProviders)
							pair.Value.ProviderInitialise(plugin);
					}
					else if (General.MyPluginProviders.ContainsKey(PluginExtension.PluginProvider))
						General.MyPluginProviders[PluginExtension.PluginProvider].ProviderInitialise(plugin);
					providers.Add(PluginExtension.PluginProvider, ""); 
				}
            }

            foreach (PluginElement PluginRibbonBar in plugin.RibbonBars)
            {
                if (!providers.Contains(PluginRibbonBar.PluginProvider))
                {
					if (PluginRibbonBar.PluginProvider == "*")
					{
						foreach (KeyValuePair<string, Interfaces.IPluginProvider> pair in General.MyPluginProviders)
							pair.Value.ProviderInitialise(plugin);
						providers.Add(PluginRibbonBar.PluginProvider, "");
					}
					else if (General.MyPluginProviders.ContainsKey(PluginRibbonBar.PluginProvider))
					{
						General.MyPluginProviders[PluginRibbonBar.PluginProvider].ProviderInitialise(plugin);
						providers.Add(PluginRibbonBar.PluginProvider, ""); 
					}
                }
            }
        }


        /// <summary>
        /// A name already present throws instead of returning false, which stops the whole load.
        /// The license is checked only when LicenseRequired is set, and only the type's full name
        /// is traced on failure. A null plugin counts as valid.
        /// </summary>
        private bool IsValidPlugin(Plugin oPlugin)
        {
            string sError = string.Empty;
            bool bValidLicense = true;
            if (oPlugin != null)
            {
                if (ContainsKey(oPlugin.Name))
                    throw new Exception(string.Format("Plugin {0} already registered", oPlugin.Name));

                if (oPlugin.LicenseRequired)
                    bValidLicense = oPlugin.ValidLicense(ref sError);
                else
                    bValidLicense = true;
            }

            if (!bValidLicense)
                Trace.WriteLine(string.Format("No license found for the plugin : '{0}'.", oPlugin.GetType().FullName));

            return bValidLicense;
        }


        /// <summary>
        /// Sets InsertElement to the same value on every menu bar, menu and tab. The entries must
        /// be the concrete PluginMenuBar, PluginMenu and PluginTab classes, or the foreach cast
        /// throws.
        /// </summary>
        private void EnablePlugin(Plugin oPlugin, bool bEnabled)
        {
            if (oPlugin.MenuBars != null)
            {
                foreach (PluginMenuBar oElement in oPlugin.MenuBars)
                {
                    oElement.InsertElement = bEnabled;
                }
            }
           

            if (oPlugin.Menus != null)
            {
                foreach (PluginMenu oElement in oPlugin.Menus)
                {
                    oElement.InsertElement = bEnabled;
                }
            }

            if (oPlugin.Tabs != null)
            {
                foreach (PluginTab oElement in oPlugin.Tabs)
                {
                    oElement.InsertElement = bEnabled;
                }
            }

        }

        /// <summary>
        /// NonPublic allows private constructors, Instance with CreateInstance asks for an instance
        /// constructor, and DeclaredOnly limits the lookup to the type itself.
        /// </summary>
        private BindingFlags NewInstanceBindingFlags() 
        {
            return BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.CreateInstance;
        }



        private void OnInitializingPlugin(string assemblyFileName)
        {
 
        }
    }
}
