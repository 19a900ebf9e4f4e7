/*
 * Links one employee to one job by their Guid ids and carries the employee's name alongside them.
 * Its auto-properties have no change checks and never call NotifyPropertyChanged.
 */
using System;
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class EmployeeJob : DataTransferObject, IEmployeeJob
    {
        #region IEmployeeJob Members

        [DataMember]
        public Guid EmployeeId
        {
            get;
            set;
        }

        [DataMember]
        public Guid JobId
        {
            get;
            set;
        }

        [DataMember]
        public string EmployeeName
        {
            get;
            set;
        }

        #endregion
    }
}
