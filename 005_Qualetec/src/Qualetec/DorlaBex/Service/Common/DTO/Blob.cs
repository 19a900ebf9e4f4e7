/*
 * Holds raw binary content owned by the item with OwnerId. The whole byte array is serialized into
 * each message.
 */
using System;
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class Blob : DataTransferObject, IBlob
    {
        [DataMember]
        public Guid OwnerId { get; set; }
        [DataMember]
        public byte[] Content { get; set; }
    }
}
