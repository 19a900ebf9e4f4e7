/*
 * Names, by id alone, the user to be deleted.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class DeleteUserRequest : RequestBase
    {
        [DataMember]
        public Guid UserId { get; set; }
    }
}
