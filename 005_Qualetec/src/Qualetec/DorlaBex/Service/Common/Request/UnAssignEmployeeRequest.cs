/*
 * Carries a set of employee ids and the single job id they are unassigned from.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class UnAssignEmployeeRequest : RequestBase
    {
        [DataMember]
        public Guid[] EmployeeIds { get; set; }
        [DataMember]
        public Guid JobId { get; set; }
    }
}
