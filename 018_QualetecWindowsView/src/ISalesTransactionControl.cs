/*
 * Describes the customer section of a sales transaction, exposing the chosen customer and settable
 * ids for customer, payment term and vehicle and contact owners.
 */
namespace Qualetec.Windows.View
{
    using System;
    using Qualetec.DorlaBex.Service.Common.DTO;
    using Qualetec.Windows.Interfaces;

    public interface ISalesTransactionControl : IControlDataBinding
    {
        event EventHandler SalesCustomerChanged;
        event EventHandler Disposed;

        EntitySummaryName Customer { get; }

        Guid VehicleOwnerId { get; set; }

        Guid ContactOwnerId { get; set; }

        Guid CustomerId { get; set; }

        Guid PaymentTermId { get; set; }

        bool AllowAddVehicle { set; }

        bool AllowAddContact { set; }

        /// <summary>
        /// IncludeInActiveCustomer is a nullable bool, so null is a third state beside true and
        /// false.
        /// </summary>
        bool? IncludeInActiveCustomer { set; }
        
    }
}
