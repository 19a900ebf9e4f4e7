/*
 * The payment term list.
 */
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.PaymentTerm;

namespace Qualetec.Windows.Presentation.PaymentTerm.Controls
{
    /// <summary>
    /// Grid of payment term rows that also serves as the find control, so the find form needs no
    /// separate criteria part.
    /// </summary>
    public class PaymentTermGrid : GridControl<DorlaBex.Service.Common.DTO.PaymentTerm>, IPaymentTermGrid, IFindPaymentTermControl
    {
        public DorlaBex.Service.Common.DTO.PaymentTerm SelectedPayment { get { return Selected; } }

        public IPaymentTermGrid PaymentGrid { get { return this; } }
    }
}
