/*
 * Records one sent communication: the delivery time, the destination and the message body. The
 * body is bytes rather than text, so its encoding is up to the code that fills it.
 */
using System;
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class CommunicationLog : DataTransferObject, ICommunicationLog
    {
        [DataMember]
        public DateTime DeliveryDate { get; set; }
        [DataMember]
        public string Destination { get; set; }
        [DataMember]
        public byte[] Message { get; set; }
    }
}
