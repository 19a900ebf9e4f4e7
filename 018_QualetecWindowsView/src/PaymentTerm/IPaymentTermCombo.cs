/*
 * Data-bound payment term combo that creates its own AsyncBindingList of terms through
 * CreateSource and raises a Load event.
 */
using System;
using Qualetec.Windows.Controls;
using Qualetec.Windows.Interfaces;
using Qualetec.DorlaBex.Service.Common.DTO;


namespace Qualetec.Windows.View.PaymentTerm
{
    public interface IPaymentTermCombo : ISynchronizeControlInvoke, IControlDataBinding
    {
        AsyncBindingList<DorlaBex.Service.Common.DTO.PaymentTerm> CreateSource();
        event EventHandler Load;
    }
}
