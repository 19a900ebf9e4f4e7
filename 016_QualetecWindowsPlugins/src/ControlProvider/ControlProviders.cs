using System.Collections.Generic;
using System.Windows.Forms;

namespace Qualetec.Windows.Plugins.ControlProvider
{
    /// <summary>
    /// The controls of a form that plugins may place things into, by name.
    /// </summary>
    public class ControlProviders : Dictionary<string, Control>
    {
    }
}
