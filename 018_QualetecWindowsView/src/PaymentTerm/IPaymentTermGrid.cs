/*
 * Data-bound grid of payment terms exposing the selected term; the DTO is qualified because
 * PaymentTerm here resolves to this namespace.
 */
using Qualetec.Windows.Interfaces;
using Qualetec.DorlaBex.Service.Common.DTO;


namespace Qualetec.Windows.View.PaymentTerm
{
    public interface IPaymentTermGrid : IGridControl<DorlaBex.Service.Common.DTO.PaymentTerm>, IControlDataBinding
    {
        DorlaBex.Service.Common.DTO.PaymentTerm SelectedPayment { get; }
    }
}
