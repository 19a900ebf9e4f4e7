using System.Collections.Generic;
using Qualetec.Windows.Plugins.ControlProvider;

namespace Qualetec.Windows.Plugins.Conditions
{
    public class PluginConditions : List<PluginCondition>
    {
        /// <summary>
        /// True when every condition is met (and so when there are none).
        /// </summary>
        public bool ConditionsAreMet(IFormHandler formHandler)
        {
            return TrueForAll(c => c.ConditionIsMet(formHandler));
        }
    }
}
