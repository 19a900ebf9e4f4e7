/*
 * Find supplier payments.
 */
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.PaySupplierInvoice.Controls;
using Qualetec.Windows.View.SupplierPayment;

namespace Qualetec.Windows.Presentation.PaySupplierInvoice.Forms
{
    /// <summary>
    /// Search screen for recorded supplier payments: the search criteria control and the result
    /// grid, laid out together by the base Arrange call and handed to the presenter through the
    /// view interface.
    /// </summary>
    public class FindSupplierPaymentForm : SearchForm, IFindSupplierPaymentView
    {
        private readonly FindPaidPaymentControl _search = new FindPaidPaymentControl();
        private readonly PaidPaymentGrid _grid = new PaidPaymentGrid();

        public FindSupplierPaymentForm()
        {
            Arrange(_search, _grid);
        }

        public IFindPaidPaymentControl FindPaidControl { get { return _search; } }
        public IPaidPaymentGrid PaidPaymentGrid { get { return _grid; } }
        /// <summary>
        /// Write-only and passed straight to the grid, so whoever sets it decides whether rows can
        /// be edited.
        /// </summary>
        public bool AllowEdit { set { _grid.AllowEdit = value; } }
    }
}
