/*
 * Names, by a Guid Id, the custom list to be deleted.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class DeleteCustomListRequest : RequestBase
    {
        [DataMember]
        public Guid Id { get; set; }
    }
}
