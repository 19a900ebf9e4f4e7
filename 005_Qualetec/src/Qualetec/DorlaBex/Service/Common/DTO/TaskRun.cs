/*
 * Carries a run's StartDateTime as a serializable data contract member, assigned without change
 * notification.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class TaskRun : DataTransferObject
    {
        [DataMember]
        public DateTime StartDateTime { get; set; }
    }
}
