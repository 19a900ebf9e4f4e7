/*
 * Names, by id alone, the account to be deleted.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class DeleteAccountRequest : RequestBase
    {
        [DataMember]
        public Guid AccountId { get; set; }
    }
}
