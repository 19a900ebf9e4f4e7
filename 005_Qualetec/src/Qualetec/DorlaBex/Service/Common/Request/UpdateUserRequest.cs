/*
 * Request that carries one UserCredential, under the property name User, to update.
 */
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class UpdateUserRequest : RequestBase
    {
        [DataMember]
        public UserCredential User { get; set; }
    }
}
