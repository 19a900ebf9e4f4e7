/*
 * Lists the payment terms.
 */
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.PaymentTerm.Controls;
using Qualetec.Windows.View.PaymentTerm;

namespace Qualetec.Windows.Presentation.PaymentTerm.Forms
{
    /// <summary>
    /// List screen for payment terms that shows only the payment term grid.
    /// </summary>
    public class FindPaymentTermForm : SearchForm, IFindPaymentTermView
    {
        private readonly PaymentTermGrid _grid = new PaymentTermGrid();

        public FindPaymentTermForm()
        {
            // No criteria part is passed, so the grid alone fills the search form.
            Arrange(null, _grid);
        }

        public IFindPaymentTermControl FindPaymentTerm { get { return _grid; } }
    }
}
