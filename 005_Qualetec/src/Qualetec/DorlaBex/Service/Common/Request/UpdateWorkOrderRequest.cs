/*
 * Request that carries a single WorkOrder to update, in addition to the RequestBase fields.
 */
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class UpdateWorkOrderRequest : RequestBase
    {
        [DataMember]
        public WorkOrder WorkOrder { get; set; }
    }
}
