/*
 * Names, by id alone, the work order to be deleted.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class DeleteWorkOrderRequest : RequestBase
    {
        [DataMember]
        public Guid WorkOrderId { get; set; }
    }
}
