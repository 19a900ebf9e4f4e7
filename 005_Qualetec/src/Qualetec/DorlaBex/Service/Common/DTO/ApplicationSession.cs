/*
 * Holds a user's session record for WCF transfer. StartSession is a long rather than a DateTime,
 * so its unit and epoch are set by whatever code fills it.
 */
using System;
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class ApplicationSession : DataTransferObject, IApplicationSession
    {
        [DataMember]
        public Guid UserId { get; set; }
        [DataMember]
        public string SessionLocation { get; set; }
        [DataMember]
        public int SessionType { get; set; }
        [DataMember]
        public long StartSession { get; set; }
        [DataMember]
        public string UserFullName { get; set; }
    }
}
