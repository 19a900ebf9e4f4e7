/*
 * A recipient of a sent message, with an opt-out flag and delivery status text added.
 */
using System.Runtime.Serialization;

namespace BribeRo.Models.Recipients
{
    [DataContract]
    public class RecipientForSms : RecipientBase
    {
        [DataMember(Name = "optout")]
        public bool Optout { get; set; }

        [DataMember(Name = "delivery_status")]
        public string DeliveryStatus { get; set; }
    }
}
