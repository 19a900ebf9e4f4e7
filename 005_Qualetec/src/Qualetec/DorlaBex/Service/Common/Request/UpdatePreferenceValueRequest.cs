/*
 * Request that carries an array of preference values, so several can be updated in one call.
 */
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class UpdatePreferenceValueRequest : RequestBase
    {
        [DataMember]
        public PreferenceValue[] PreferenceValues { get; set; }
    }
}
