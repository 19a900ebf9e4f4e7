using System;
using Qualetec.Windows.Plugins.ProviderHelpers;

namespace Qualetec.Windows.Common.Plugins.ProviderHelpers
{
    /// <summary>
    /// Holds the plugins' menu bars for a manager's forms; no plugin adds one yet, so the base
    /// helper's handling is all it does.
    /// </summary>
    public class PluginProviderHelperMenuBar : PluginProviderHelper
    {
        public PluginProviderHelperMenuBar(String sProvider)
            : base(sProvider)
        {
        }
    }
}
