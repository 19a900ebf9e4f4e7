/*
 * Names, by id alone, a single product to be deleted, unlike the batch add requests.
 */
using System;
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class DeleteProductItemRequest : RequestBase
    {
        [DataMember]
        public Guid ProductId { get; set; }
    }
}
