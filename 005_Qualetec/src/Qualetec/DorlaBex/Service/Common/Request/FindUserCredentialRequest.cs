/*
 * Holds the filters for a paged user credential search: user id, link id, user name, a set of
 * integer user types, and a flag for inactive users.
 */
using System;
using System.Runtime.Serialization;
using System.Linq.Dynamic;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract] 
    public class FindUserCredentialRequest : RequestBase, IPagingRequest
    {
        [DataMember] 
        public Guid UserId { get; set; }
        [DataMember]
        public Guid LinkGuid { get; set; }
        [DataMember] 
        public bool IncludeInActiveUser { get; set; }
        [DataMember]
        public string UserName { get; set; }
        /// <summary>
        /// UserTypes is a plain int array, so any type codes it holds are read elsewhere.
        /// </summary>
        [DataMember]
        public int[] UserTypes { get; set; }
        #region IPagingRequest Members
        [DataMember]
        public Paging Paging { get; set; }
        #endregion
    }
}
