/*
 * Declares nullable payment term and method selectors plus a parameterless Setup call.
 */
using System;

namespace Qualetec.Windows.View.Supplier
{
    public interface ISupplierBillingInfoControl
    {
        Nullable<Guid> PaymentTermId { get; set; }

        Nullable<int> PaymentMethodId { get; set; }

        void Setup();
    }
}
