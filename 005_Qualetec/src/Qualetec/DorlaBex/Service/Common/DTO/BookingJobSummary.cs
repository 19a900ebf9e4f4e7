using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    /// <summary>
    /// A work order as shown in the booking diary; its values are copied from WorkOrderSummary.
    /// </summary>
    [DataContract]
    public class BookingJobSummary : WorkOrderSummary
    {
    }
}
