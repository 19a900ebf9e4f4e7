using Qualetec.Windows.Plugins.ControlProvider;

namespace Qualetec.Windows.Plugins.Conditions
{
    /// <summary>
    /// Decides, for the form at hand, whether a plugin element is added to it.
    /// </summary>
    public abstract class PluginCondition
    {
        public abstract bool ConditionIsMet(IFormHandler formHandler);
    }
}
