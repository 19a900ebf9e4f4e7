/*
 * Names, by id alone, the location to be deleted.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class DeleteLocationRequest : RequestBase
    {
        [DataMember]
        public Guid LocationId { get; set; }
    }
}
