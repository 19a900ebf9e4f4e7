/*
 * Abstract base that each discovered plugin derives from. It carries the plugin's name, which keys
 * it in the registry, and a license flag. It also holds six element collections, all created empty
 * before any subclass code runs. Plugins.ProcessPlugin calls PluginInitialize, then toggles the
 * elements' insert flags when loading from a group, then hands the plugin to the matching
 * providers. Elements added in the subclass constructor or in PluginInitialize are therefore
 * visible to those providers.
 */
namespace Qualetec.Windows.Plugins
{
    public abstract class Plugin
    {
        private string groupName;
        private string pluginName;

        private PluginMenus menus;
        private PluginMenuBars menuBars;
        private PluginNavigationBars navBars;
        private PluginTabs tabs;
        private PluginExtensions extensions;
        private PluginRibbonBars ribbonBars;
        /// <summary>
        /// False unless the two-argument constructor is used, so ValidLicense is skipped by
        /// default.
        /// </summary>
        private bool licenseRequired;

        /// <summary>
        /// The name becomes the registry key, so two loaded plugins with the same name make the
        /// loader throw.
        /// </summary>
        public Plugin(string pluginName)
        {
            this.pluginName = pluginName;
            InitializePluginComponent();
        }

        /// <summary>
        /// Chains to the name-only constructor first, so the collections already exist when the
        /// license flag is stored.
        /// </summary>
        public Plugin(string pluginName, bool licenseRequired) : this(pluginName)
        {
            this.licenseRequired = licenseRequired;
        }

        private void InitializePluginComponent()
        {
            menus = new PluginMenus();
            tabs = new PluginTabs();
            menuBars = new PluginMenuBars();
            navBars = new PluginNavigationBars();
            extensions = new PluginExtensions();
            ribbonBars = new PluginRibbonBars();
        }

        public string GroupName
        {
            get { return groupName; }
        }

        public string Name
        {
            get { return pluginName; }
        }
        public PluginMenus Menus
        {
            get
            {
                return menus;
            }
        }

        public PluginMenuBars MenuBars
        {
            get { return menuBars; }
        }

        public PluginNavigationBars NavigationBars
        {
            get
            {
                return navBars;
            }
        }

        public PluginTabs Tabs
        {
            get
            {
                return tabs;
            }
        }

        public PluginExtensions Extensions
        {
            get
            {
                return extensions;
            }
        }

        public PluginRibbonBars RibbonBars
        {
            get
            {
                return ribbonBars;
            }
        }
        public bool LicenseRequired
        {
            get { return licenseRequired; }
        }

        /// <summary>
        /// Called once by the loader after the PluginAdding event and before provider
        /// initialisation, which makes it the place to fill Menus, Tabs and the other collections.
        /// </summary>
        public virtual void PluginInitialize()
        {
        }

        public virtual void PluginFinalize()
        {
        }

        /// <summary>
        /// Consulted only when LicenseRequired is true; returning false makes the loader skip the
        /// plugin and write a trace line. The loader does not read the message placed in sEror.
        /// </summary>
        public virtual bool ValidLicense(ref string sEror)
        {
            return true;
        }
    }
}
