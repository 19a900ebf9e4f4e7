/*
 * Builds the booking diary from every work order summary in the repository. It filters them to the
 * date range in memory, then groups them by calendar day.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Qualetec.DorlaBex.Repository.Loader;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Business
{
    public partial class WorkOrderBusiness
    {
        /// <summary>
        /// The booking diary: one entry per day from startDate to endDate, holding the work orders dated that day.
        /// </summary>
        private BookingDairySummary[] GetBookingDairy(DateTime startDate, DateTime endDate)
        {
            // An empty request is sent and the range is filtered afterwards on date parts only.
            // Example: a range from the 3rd at 15:00 to the 5th at 09:00 includes any work order
            // dated from the 3rd to the 5th.
            var workOrders = Repositories.WorkOrderRepository.FindWorkOrderSummary(new FindWorkOrderSummaryRequest()).Records
                .Where(w => w.WorkOrderDate.Date >= startDate.Date && w.WorkOrderDate.Date <= endDate.Date).ToList();

            var days = new List<BookingDairySummary>();
            // One entry is made per day, days with no jobs included; the 3rd to the 5th gives
            // three entries. If endDate is before startDate, the array is empty.
            for (var day = startDate.Date; day <= endDate.Date; day = day.AddDays(1))
            {
                days.Add(new BookingDairySummary { BookingDate = day, Jobs = GetBookingJobs(workOrders.Where(w => w.WorkOrderDate.Date == day)) });
            }
            return days.ToArray();
        }
    }
}
