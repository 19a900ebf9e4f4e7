    /*
     * Shared base for the menu, tab, extension and ribbon bar elements a plugin contributes.
     * PluginProvider names the entry in General.MyPluginProviders that should handle the element,
     * and "*" stands for every registered provider. InsertElement may be overwritten by the loader
     * when the plugin comes from a group.
     */
    using Qualetec.Windows.Plugins.Conditions;
    using Qualetec.Windows.Plugins.Interfaces;

namespace Qualetec.Windows.Plugins
{
    public abstract class PluginElement : IPluginElement
    {
        private bool insertElement;
        private string pluginProvider;
        /// <summary>
        /// Created per element, so each element has its own, initially empty, condition list.
        /// </summary>
        private PluginConditions conditions = new PluginConditions();


        public PluginElement(string provider, bool insertElement)
        {
            this.pluginProvider = provider;
            this.insertElement = insertElement;
        }

        public bool InsertElement
        {
            get { return insertElement; }
            set { insertElement = value; }
        }

        public string PluginProvider
        {
            get
            {
                return pluginProvider;
            }
            set
            {
                pluginProvider = value;
            }
        }

        public PluginConditions Conditions
        {
            get
            {
                return conditions;
            }
        }
    }
}
