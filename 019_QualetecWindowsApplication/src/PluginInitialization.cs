using System.Linq;
using System.Windows.Forms;
using Qualetec.Windows.Common.Plugins.ProviderHelpers;
using Qualetec.Windows.Plugins.Interfaces;
using Qualetec.Windows.Manager;

namespace Qualetec.Windows.Application
{
    class PluginInitialization
    {
        IPluginProvider _pluginProvider;
        frmMain _mainShell;
        CodeFluentProviderRibbonBar _ribbonBarHelper = null;

        public PluginInitialization(IPluginProvider provider, frmMain mainForm)
        {
            _pluginProvider = provider;
            _mainShell  = mainForm;

        }

        /// <summary>
        /// Assign references to plugins
        /// </summary>
        internal void SetupPlugin()
        {
            _ribbonBarHelper = new CodeFluentProviderRibbonBar("frmMain", _mainShell.RibbonBar);

            ApplicationManager.Providers.Add(_mainShell.Name, _mainShell);
        }

        /// <summary>
        ///  Call back from the plugin that tell us to create the tab
        /// </summary>
        /// <param name="oPlugin"></param>
        internal void HelperInitialise(Plugins.Plugin oPlugin)
        {
            _ribbonBarHelper.HelperInitiase(oPlugin);
        }

        /// <summary>
        /// Call back from the plugin that tell us to add things to the tab
        /// </summary>
        /// <param name="oPlugin"></param>
        internal void HelperFill(Plugins.Plugin oPlugin)
        {
            _ribbonBarHelper.HelperFill(oPlugin);
        }

        /// <summary>
        /// Call back from the plugin that tell us to display the tab
        /// </summary>
        /// <param name="oPlugin"></param>
        internal void HelperFinalise(Plugins.Plugin oPlugin)
        {
            _ribbonBarHelper.HelperFinalise(oPlugin);
        }

    }
}
