/*
 * A plain list that can mix any element kinds through their shared PluginElement base.
 */
using System.Collections.Generic;

namespace Qualetec.Windows.Plugins.ProviderHelpers
{
    public  class PluginElements : List<PluginElement>
    {
       
    }
}
