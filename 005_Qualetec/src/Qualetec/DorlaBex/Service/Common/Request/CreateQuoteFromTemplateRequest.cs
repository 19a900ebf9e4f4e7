/*
 * Selects a quote template, customer and vehicle by id; all three are non-nullable Guids, so each
 * always carries a value.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class CreateQuoteFromTemplateRequest : RequestBase
    {


        [DataMember]
        public Guid QuoteTemplateId { get; set; }

        [DataMember]
        public Guid CustomerId { get; set; }

        [DataMember]
        public Guid VehicleId { get; set; }

    }
}
