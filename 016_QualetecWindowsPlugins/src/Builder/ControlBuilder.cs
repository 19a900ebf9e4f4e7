using System.Windows.Forms;
using Qualetec.Windows.Plugins.ControlProvider;
using Qualetec.Windows.Plugins.Interfaces;

namespace Qualetec.Windows.Plugins.Builder
{
    /// <summary>
    /// Creates the control of a plugin item when the item is not known by a Type alone.
    /// </summary>
    public abstract class ControlBuilder
    {
        public abstract Control Create();

        /// <summary>
        /// Creates the control and, when it is an IPluginControl, tells it the form it goes on.
        /// </summary>
        public virtual Control Create(IFormHandler formHandler)
        {
            Control control = Create();
            IPluginControl pluginControl = control as IPluginControl;
            if (pluginControl != null)
                pluginControl.FormHandler = formHandler;
            return control;
        }
    }
}
