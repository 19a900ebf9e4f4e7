/*
 * Carries the set of work order ids that this synchronize request covers.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class SynchronizePartsTraderDataRequest : RequestBase
    {
        [DataMember]
        public Guid[] WorkOrderIds { get; set; }
    }
}
