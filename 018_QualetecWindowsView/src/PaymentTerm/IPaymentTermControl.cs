/*
 * Data-bound payment term editor with name, description, an optional due id, due days, discount
 * and payed-within days, plus a write-only mandatory-name switch. It also declares Setup, Cleanup
 * and InitialFocus methods.
 */
using System.ComponentModel;
using Qualetec.Windows.Interfaces;
using Qualetec.DorlaBex.Service.Common.DTO;


namespace Qualetec.Windows.View.PaymentTerm
{
    public interface IPaymentTermControl : IControlDataBinding
    {
        string PaymentName { get; set; }
        string Description { get; set; }
        int? DueId { get; set; }
        int DueDays { get; set; }
        decimal Discount { get; set; }
        int PayedWithinDays { get; set; }
        bool PaymentNameMandatory { set; }
        void Setup();
        void Cleanup();
        void InitialFocus();
    }
}
