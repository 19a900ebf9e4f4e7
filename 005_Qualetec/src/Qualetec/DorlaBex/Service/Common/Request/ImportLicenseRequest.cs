/*
 * Carries an array of License objects to import.
 */
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class ImportLicenseRequest : RequestBase
    {
        [DataMember]
        public License[] Licenses { get; set; }
    }
}
