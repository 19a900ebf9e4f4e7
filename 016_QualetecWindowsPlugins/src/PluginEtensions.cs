/*
 * Describes an extension a plugin offers. It holds named items plus an optional control provider
 * name. Each item wraps either a type or a builder together with the name it is keyed by.
 */
namespace Qualetec.Windows.Plugins
{
    using Qualetec.Windows.Plugins.Builder;
    using Qualetec.Windows.Plugins.EventArgs;
    using Qualetec.Windows.Plugins.Interfaces;
    using Qualetec.Windows.Plugins.ProviderHelpers;
    using System.Collections.Generic;
    using System.Windows.Forms;

    public class PluginExtension : PluginElement, IPluginExtension
    {
        private PluginItems _extensionItems;
        private string _controlProvider;
        
        /// <summary>
        /// Defaults to no control provider and to insertion being enabled.
        /// </summary>
        public PluginExtension(string provider) : this(provider, null, true)
        {
        }

        public PluginExtension(string provider, string controlProvider, bool insertElement) : base(provider, insertElement)
        { 
            _extensionItems = new PluginItems();
           
            _controlProvider = controlProvider;
            
        }

        public string ControlProvider
        {
            get
            {
                return _controlProvider;
            }
        }

        public PluginItems ExtensionItems
        {
            get
            {
                return _extensionItems;
            }
        }

        /// <summary>
        /// Removes every item but leaves the provider settings untouched.
        /// </summary>
        public void Clear()
        {
            _extensionItems.Clear();
        }


        public void InitExtension(InitExtensionArgs oInitArgs)
        {
            foreach (KeyValuePair<string, IPluginItem> oPair in _extensionItems)
            {
               
            }
        }
        
    }



    public class PluginExtensionItem : PluginItem
    {
       
        /// <summary>
        /// The name is assigned right after the base constructor because PluginItems keys entries
        /// by Name. The item must therefore be named before it is added to a collection.
        /// </summary>
        public PluginExtensionItem(System.Type type, string name) : base(type)
        {
            Name = name;
        }

        public PluginExtensionItem(ControlBuilder builder, string name) : base(builder)
        {
            Name = name;
        }

    }

    /// <summary>
    /// The list a plugin's Extensions property returns; the loader walks it when choosing which
    /// providers to initialise.
    /// </summary>
    public class PluginExtensions : List<IPluginExtension>
    {
    }
}
