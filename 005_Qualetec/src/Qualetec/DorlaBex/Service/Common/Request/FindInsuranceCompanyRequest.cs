/*
 * Serializable request that names an insurance company by id, code or name. IncludeDiscontinued is
 * nullable, so a caller can leave it unset.
 */
using System.Runtime.Serialization;
namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class FindInsuranceCompanyRequest:RequestBase 
    {
        [DataMember]
        public System.Guid InsuranceCompanyId { get; set; }
        [DataMember]
        public string CompanyCode { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public bool? IncludeDiscontinued { get; set; }
    }
}
