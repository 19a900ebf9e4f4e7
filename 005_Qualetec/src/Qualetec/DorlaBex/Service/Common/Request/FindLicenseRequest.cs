/*
 * Serializable request that carries an array of integer license type codes to look up.
 */
using System.Runtime.Serialization;


namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class FindLicenseRequest : RequestBase 
    {
        [DataMember]
        public int[] LicenseTypes { get; set; }
    }
}
