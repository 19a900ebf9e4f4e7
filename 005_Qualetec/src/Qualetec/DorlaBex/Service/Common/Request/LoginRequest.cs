/*
 * Carries login credentials, an integer session type and a location string.
 */
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract] 
    public class LoginRequest : RequestBase
    {
        [DataMember] 
        public string UserName { get; set; }
        [DataMember]
        public string Password { get; set; }
        [DataMember]
        public int SessionType { get; set; }
        [DataMember] 
        public string Location { get; set; }
        /// <summary>
        /// This flag is a plain bool with no constructor default, so it starts false unless a
        /// caller sets it.
        /// </summary>
        [DataMember] 
        public bool ForceLogoutPreviousSession { get; set; }
    }
}
