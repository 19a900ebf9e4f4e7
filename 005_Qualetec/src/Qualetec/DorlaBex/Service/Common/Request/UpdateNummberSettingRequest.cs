/*
 * Request that carries an array of number settings, so several can be updated in one call.
 */
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class UpdateNummberSettingRequest : RequestBase
    {
        [DataMember]
        public NumberSetting[] NumberSettings { get; set; }
    }
}
