/*
 * Request filter with an optional start and end time and a keywords string; the properties keep
 * lowercase names that match their keys.
 */
using System;
using System.Runtime.Serialization;

namespace BribeRo.Models.Sms
{
    [DataContract]
    public class SmsUserResponseRequest
    {
        [DataMember(Name = "start")]
        public DateTime? start { get; set; }
        [DataMember(Name = "end")]
        public DateTime? end { get; set; }
        [DataMember(Name = "keywords")]
        public string keywords { get; set; }
    }
    
}
