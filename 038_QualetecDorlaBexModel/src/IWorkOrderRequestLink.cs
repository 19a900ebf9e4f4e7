/*
 * Links a work order Guid to an int provider and that provider's purchase order id string, with
 * the request status and related information held as text.
 */
using System;

namespace Qualetec.DorlaBex.Model
{
    public interface IWorkOrderRequestLink : IDomainObject
    {
        int ProviderId { get; set; }
        string ProviderPurchaseOrderId { get; set; }
        Guid WorkOrderId { get; set; }
        string RequestStatus { get; set; }
        string RelatedInformation { get; set; }
    }
}
