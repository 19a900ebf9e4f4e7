/*
 * Carries an array of work order template ids, so several are deleted together.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class DeleteWorkOrderTemplateRequest : RequestBase
    {
        [DataMember]
        public Guid[] WorkOrderTemplateIds { get; set; }
    }
}
