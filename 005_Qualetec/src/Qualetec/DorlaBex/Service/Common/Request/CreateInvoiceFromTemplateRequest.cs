/*
 * Selects an invoice template and a customer by id, with a vehicle that may be left out.
 */
using System;
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class CreateInvoiceFromTemplateRequest : RequestBase 
    {

        [DataMember]
        public Guid InvoiceTemplateId { get; set; }

        [DataMember]
        public Guid CustomerId { get; set; }

        /// <summary>
        /// Nullable, so a request can be sent with no vehicle at all.
        /// </summary>
        [DataMember]
        public Guid? VehicleId { get; set; }


    }
}
