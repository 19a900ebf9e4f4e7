/*
 * Names, by id alone, the insurance company to be deleted.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class DeleteInsuranceCompanyRequest : RequestBase
    {
        [DataMember]
        public Guid InsuranceCompanyId { get; set; }
    }
}
