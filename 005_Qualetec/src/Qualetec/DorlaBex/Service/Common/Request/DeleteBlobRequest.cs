/*
 * Names, by id alone, the blob to be deleted.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class DeleteBlobRequest : RequestBase
    {
        [DataMember]
        public Guid BlobId { get; set; }

    }
}
