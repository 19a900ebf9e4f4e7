/*
 * Delivery counts for one message: total and recipient count, delivered, pending, bounced split
 * into soft and hard, responses, opt-outs and link hits.
 */
using System.Runtime.Serialization;

namespace BribeRo.Models.Sms
{
    [DataContract]
    public class StatsResponse
    {
        [DataMember(Name = "total")]
        public int Total { get; set; }

        /// <summary>
        /// The keys mix styles, with recipientCount in camelCase and opt-outs hyphenated, so these
        /// names must match exactly.
        /// </summary>
        [DataMember(Name = "recipientCount")]
        public int RecipientCount { get; set; }

        [DataMember(Name = "delivered")]
        public int Delivered { get; set; }

        [DataMember(Name = "pending")]
        public int Pending { get; set; }

        /// <summary>
        /// Bounced, soft_bounced and hard_bounced are each read on their own; nothing here ties
        /// bounced to the sum of the other two.
        /// </summary>
        [DataMember(Name = "bounced")]
        public int Bounced { get; set; }

        [DataMember(Name = "soft_bounced")]
        public int SoftBounced { get; set; }

        [DataMember(Name = "hard_bounced")]
        public int HardBounced { get; set; }

        [DataMember(Name = "responses")]
        public int Responses { get; set; }

        [DataMember(Name = "opt-outs")]
        public int OptOuts { get; set; }

        [DataMember(Name = "link_hits")]
        public int LinkHits { get; set; }
    }

}
