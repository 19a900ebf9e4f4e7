using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    /// <summary>
    /// One day of the booking diary and the work orders booked on it.
    /// </summary>
    [DataContract]
    public class BookingDairySummary : DataTransferObject
    {
        [DataMember]
        public DateTime BookingDate { get; set; }
        [DataMember]
        public BookingJobSummary[] Jobs { get; set; }
    }
}
