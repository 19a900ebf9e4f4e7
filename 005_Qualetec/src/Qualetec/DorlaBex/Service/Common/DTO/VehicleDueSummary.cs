/*
 * Lists a customer's vehicle and its next due date. Sent lacks DataMember, so it is not serialised
 * and reads false after deserialisation.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class VehicleDueSummary : DataTransferObject
    {
        [DataMember]
        public Guid CustomerId { get; set; }

        [DataMember]
        public string RegistrationNo { get; set; }

        [DataMember]
        public string Make { get; set; }

        [DataMember]
        public string Model { get; set; }

        [DataMember]
        public DateTime? NextDue { get; set; }

        public bool Sent { get; set; }
    }
}
