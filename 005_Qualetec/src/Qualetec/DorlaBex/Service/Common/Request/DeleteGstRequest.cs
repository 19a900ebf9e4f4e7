/*
 * Names, by id alone, the GST entry to be deleted.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class DeleteGstRequest : RequestBase
    {
        [DataMember]
        public Guid GstId { get; set; }
    }
}
