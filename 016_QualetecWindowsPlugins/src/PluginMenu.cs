/*
 * Menu element telling a provider where to place its items in a host menu. It gives a location,
 * anchors to insert before or after, and whether to insert when the location is missing. All
 * placement values are fixed by the constructor and exposed read-only, and the items are keyed by
 * name.
 */
namespace Qualetec.Windows.Plugins
{
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Qualetec.Windows.Plugins.Builder;
    using Qualetec.Windows.Plugins.Interfaces;
    using Qualetec.Windows.Plugins.ProviderHelpers;

    public class PluginMenu : PluginElement, IPluginMenu
    {
        private string menuInsertLocation;
        private string insertBefore;
        private string insertAfter;
        private bool insertIfNotFound;
        private PluginItems menuItems;

        /// <summary>
        /// insertMenuItem is passed on as the base InsertElement flag. The remaining strings and
        /// the flag are stored as given, so null anchors stay null.
        /// </summary>
        public PluginMenu(string providerName, bool insertMenuItem, string menuInsertLocation, string menuInsertBefor,
            string menuInsertAfter, bool menuInsertIfNotFound) : base(providerName, insertMenuItem)
        {
            menuItems = new PluginItems();
            this.menuInsertLocation = menuInsertLocation;
            insertBefore = menuInsertBefor;
            insertAfter = menuInsertAfter;
            insertIfNotFound = menuInsertIfNotFound;
        }
        public string InsertLocation
        {
            get
            {
                return menuInsertLocation;
            }
        }

        public string InsertBefore
        {
            get
            {
                return insertBefore;
            }
            
        }

        public string InsertAfter
        {
            get
            {
                return insertAfter;
            }
            
        }

        public bool InsertMenuIfNotFound
        {
            get
            {
                return insertIfNotFound;
            }
        }

        /// <summary>
        /// Keyed by item name, so each menu can hold only one item with a given name.
        /// </summary>
        public PluginItems MenuItems
        {
            get
            {
                return menuItems;
            }
        }

    }

       
    /// <summary>
    /// The collection behind Plugin.Menus; the loader casts its entries to PluginElement and
    /// PluginMenu.
    /// </summary>
    public class PluginMenus : List<IPluginMenu>
    {
    }
}
