using System.Windows.Forms;
using Qualetec.Windows.Plugins.Builder;

namespace Qualetec.Plugins.Accounting.Controls
{
    /// <summary>
    /// To create instance of <see cref="ExportClientControl"/>.
    /// </summary>
    public class ExportClientControlCreator:ControlBuilder
    {
        /// <summary>
        /// overrides base create method.
        /// it provide instance of control.
        /// </summary>
        public override Control Create()
        {
            return new ExportClientControl();
        }
    }
}
