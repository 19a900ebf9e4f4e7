/*
 * Names, by id alone, the supplier to be deleted.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class DeleteSupplierRequest : RequestBase
    {
        [DataMember]
        public Guid SupplierId { get; set; }
    }
}
