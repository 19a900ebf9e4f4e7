using System.Windows.Forms;
using Qualetec.Windows.Plugins.Builder;

namespace Qualetec.Plugins.Accounting.Controls
{
    /// <summary>
    /// Concrete implementation <see cref="ControlBuilder"/> class used to build 
    /// instance of ExportInvoiceControl.
    /// </summary>
    public class ExportInvoiceControlCreator : ControlBuilder
    {
        /// <summary>
        /// Overrides base Create method. It returns new instance 
        /// of ExportInvoiceControl class.
        /// </summary>
        public override Control Create()
        {
            return new ExportInvoiceControl();
        }
    }
}
