/*
 * Request that carries one WorkOrderTemplate to update, in addition to the RequestBase fields.
 */
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class UpdateWorkOrderTemplateRequest : RequestBase
    {
        [DataMember]
        public WorkOrderTemplate WorkOrderTemplate { get; set; }
    }
}
