/*
 * Reply wrapping a message's delivery statistics under stats, plus any error.
 */
using System.Runtime.Serialization;

namespace BribeRo.Models.Sms
{
    [DataContract]
    public class SmsStatsResponse : ResponseBase
    {

        [DataMember(Name = "stats")]
        public StatsResponse Stats { get; set; }

    }

}
