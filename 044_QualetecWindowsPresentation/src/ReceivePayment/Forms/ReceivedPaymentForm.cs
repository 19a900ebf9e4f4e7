/*
 * Find received payments.
 */
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.ReceivePayment.Controls;
using Qualetec.Windows.View.ReceivePayment;

namespace Qualetec.Windows.Presentation.ReceivePayment.Forms
{
    /// <summary>
    /// Search form for received payments, offering no extra actions.
    /// </summary>
    public class ReceivedPaymentForm : SearchForm, IReceivedPaymentView
    {
        private readonly FindReceivePaymentControl _search = new FindReceivePaymentControl();
        private readonly ReceivedPaymentGrid _grid = new ReceivedPaymentGrid();

        public ReceivedPaymentForm()
        {
            Arrange(_search, _grid);
        }

        public IFindReceivePaymentControl FindReceivedControl { get { return _search; } }
        public IReceivedPaymentGrid ReceivedPaymentGrid { get { return _grid; } }
        /// <summary>
        /// Edit and delete are passed straight through to the result grid.
        /// </summary>
        public bool AllowEdit { set { _grid.AllowEdit = value; } }
        public bool AllowDelete { set { _grid.AllowDelete = value; } }
    }
}
