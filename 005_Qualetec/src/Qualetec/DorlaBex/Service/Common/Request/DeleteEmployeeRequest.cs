/*
 * Names, by id alone, the employee to be deleted.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class DeleteEmployeeRequest : RequestBase
    {
        [DataMember]
        public Guid EmployeeId { get; set; }
    }
}
