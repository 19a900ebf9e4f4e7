/*
 * Describes one number entry: the number text, its next charge date and auto-renew flag, its
 * status, its price and a forward URL.
 */
using System;
using System.Runtime.Serialization;

namespace BribeRo.Models.Numbers
{
    [DataContract]
    public class NumberBase : ResponseBase
    {
        [DataMember(Name = "number")]
        public string Number { get; set; }

        [DataMember(Name = "next_charge")]
        public DateTime NextCharge { get; set; }

        [DataMember(Name = "auto_renew")]
        public bool AutoRenew { get; set; }

        [DataMember(Name = "status")]
        public string Status { get; set; }

        /// <summary>
        /// Price is kept as text rather than a number, so the value is held exactly as the service
        /// sends it.
        /// </summary>
        [DataMember(Name = "price")]
        public string Price { get; set; }

        [DataMember(Name = "forward_url")]
        public String ForwardUrl { get; set; }
    }
}
