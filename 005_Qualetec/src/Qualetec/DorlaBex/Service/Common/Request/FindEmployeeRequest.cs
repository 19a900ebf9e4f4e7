/*
 * Paged serializable request that names one employee by Guid id, code or name, with a Paging
 * member that meets IPagingRequest.
 */
using System.Runtime.Serialization;
using System.Linq.Dynamic;
namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class FindEmployeeRequest :RequestBase,IPagingRequest 
    {
        [DataMember]
        public System.Guid EmployeeId{ get; set; }
        [DataMember]
        public string EmployeeCode { get; set; }
        [DataMember]
        public string EmployeeName { get; set; }
        /// <summary>
        /// IncludeInActive is nullable, so a caller can leave it unset instead of choosing true or
        /// false.
        /// </summary>
        [DataMember]
        public bool? IncludeInActive { get; set; }
         [DataMember]
        public Paging Paging 
        {
            get ; set ;
        }
    }
}
