/*
 * Describes a customer's billing settings; payment term, payment method and pricing level are
 * nullable, so each may be left unset.
 */
namespace Qualetec.Windows.View.Customer
{
    using Qualetec.Windows.Interfaces;
    using System;

    public interface IBillingInfoControl : IControlDataBinding
    {
        decimal CreditLimit { get; set; }

        bool CreditOnHold { get; set; }

        Guid? PaymentTermId { get; set; }

        void Setup();

        int? PaymentMethodId { get; set; }

        int? DefaultPricingLevel { get; set; }
    }
}
