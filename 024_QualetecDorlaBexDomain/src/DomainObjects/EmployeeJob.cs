/*
 * Links one employee to one job by Guid, and each link also gets its own Id from DomainObject.
 * Both ids carry GuidRequired, and their setters assign directly without tracking.
 */
using System;
using Qualetec.DorlaBex.Model;
using Qualetec.Validation;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
    [Serializable]
    public class EmployeeJob:DomainObject,IEmployeeJob
    {
        private Guid _employeeId;
        private Guid _jobId;

        [GuidRequired]
        public Guid EmployeeId
        {
            get { return _employeeId; }
            set{_employeeId=value;}
        }

        [GuidRequired]
        public Guid JobId
        {
            get { return _jobId; }
            set{_jobId=value;}
        }
    }
}
