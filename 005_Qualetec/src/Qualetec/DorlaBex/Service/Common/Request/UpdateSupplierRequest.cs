/*
 * Request that carries an array of suppliers, so several can be updated in one call.
 */
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class UpdateSupplierRequest : RequestBase
    {
        [DataMember]
        public Supplier[] Suppliers { get; set; }
    }
}
