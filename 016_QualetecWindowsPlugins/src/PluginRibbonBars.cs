/*
 * Ribbon bar element naming the ribbon group it belongs to, with named elements inside it. The
 * loader reads its provider name when deciding which providers to initialise.
 */
namespace Qualetec.Windows.Plugins
{
    using Qualetec.Windows.Plugins.Builder;
    using Qualetec.Windows.Plugins.EventArgs;
    using Qualetec.Windows.Plugins.Interfaces;
    using ProviderHelpers;
    using System.Collections.Generic;
    using System.Windows.Forms;

    public class PluginRibbonBar : PluginElement, IPluginRibbonBar
    {
       
        private string _group;

        private PluginItems _ribbonElements;




        /// <summary>
        /// The group name is stored as given, and RibbonTabName is left unset.
        /// </summary>
        public PluginRibbonBar(string provider, bool insertRibbonBar, string group)
            : base(provider, insertRibbonBar)
        {
            _group = group;
            _ribbonElements = new PluginItems();
        }
       
        public string RibbonGroupName
        {
            get
            {
                return _group;
            }
            set
            {
                _group = value;
            }
        }

        public PluginItems RibbonElements 
        {
            get { return _ribbonElements; }
        }

        /// <summary>
        /// Not set by the constructor, so it is null until a caller assigns it.
        /// </summary>
        public string RibbonTabName { get; set; }
    }

    public class PluginRibbonBars : List<IPluginRibbonBar>
    {

    }
}
