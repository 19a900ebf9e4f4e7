/*
 * Sends an integer sequence command together with the ids of the line items it is meant for.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class ChangeSequenceRequest : RequestBase
    {
        [DataMember]
        public int SequenceCommand { get; set; }

        [DataMember]
        public Guid[] LineItemsIds { get; set; }
    }
}
