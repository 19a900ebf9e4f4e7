/*
 * Names an invoice, a customer and a vehicle by id, for linking the invoice to that customer.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract] 
    public class LinkInvoiceToCustomerRequest : RequestBase
    {
        [DataMember]
        public Guid InvoiceId { get; set; }
        [DataMember]
        public Guid CustomerId { get; set; }
        [DataMember] 
        public Guid VehicleId { get; set; }
    }
}
