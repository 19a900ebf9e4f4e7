/*
 * Looks up contacts by a contact id and the id of their owner.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class FindContactRequest : RequestBase
    {
        [DataMember]
        public Guid ContactId { get; set; }

        [DataMember]
        public Guid OwnerId { get; set; }


        /// <summary>
        /// Nullable, so the primary flag can be sent as true, as false, or not at all.
        /// </summary>
        [DataMember]
        public Nullable<Boolean> IsPrimary { get; set; }
    }
}
