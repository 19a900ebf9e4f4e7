/*
 * Request that carries one License value to be validated by the service.
 */
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class ValidateLicenseRequest : RequestBase
    {
        [DataMember]
        public License License { get; set; }
    }
}
