/*
 * Tab element placed under a named parent tab, with items keyed by name. Enumerating a tab walks
 * those items.
 */
using System.Collections;

namespace Qualetec.Windows.Plugins
{
    using System.Collections.Generic;
    using Qualetec.Windows.Plugins.Interfaces;
    using System;

    public class PluginTab : PluginElement, IPluginTab, IEnumerable
    {
       
        private PluginItems _pluginItems;

        public PluginTab(string provider, bool insertElement, string parentTabName) : base(provider, insertElement)
        {
            _pluginItems = new PluginItems();

            // Null, empty or whitespace-only names throw ArgumentNullException, so every
            // constructed tab has a usable parent name.
            if (String.IsNullOrWhiteSpace(parentTabName))
                throw new ArgumentNullException("parentTabName");
            ParentTabName = parentTabName;
        }

        public PluginItems TabItems 
        {
            get { return _pluginItems; }
        }


        #region IEnumerable Members

        /// <summary>
        /// Yields the dictionary's KeyValuePair&lt;string, IPluginItem&gt; entries as objects, not
        /// the items alone.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return _pluginItems.GetEnumerator();
        }
        
        #endregion




        public string ParentTabName { get; private set; }
    }

    public class PluginTabs : List<IPluginTab>
    {
    }
}
