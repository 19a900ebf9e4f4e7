/*
 * Holds blob lookup keys: the id of the record that owns the blob and the blob's own id.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class FindBlobRequest : RequestBase 
    {
       


        [DataMember]
        public Guid OwnerId { get; set; }

         [DataMember]
        public Guid BlobId { get; set; }
    }
}
