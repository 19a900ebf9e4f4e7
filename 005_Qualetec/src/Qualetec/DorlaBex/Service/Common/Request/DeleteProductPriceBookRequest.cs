/*
 * Carries the ids of one or more product price book entries to delete in one request.
 */
using System;
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class DeleteProductPriceBookRequest : RequestBase
    {
        [DataMember]
        public Guid[] ProductPriceBookIds { get; set; }
    }
}
