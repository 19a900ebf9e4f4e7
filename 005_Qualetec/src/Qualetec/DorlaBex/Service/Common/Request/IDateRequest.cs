/*
 * Request contract for date filtering: a date kind, a period code, and optional start and end
 * dates.
 */
using System;
using System.Dynamic;


namespace Qualetec.DorlaBex.Service.Common.Request
{
    public interface IDateRequest
    {
        int? FilterDateType { get; set; }
        int? DatePeriod { get; set; } 
        DateTime? StartDate { get; set; } 
        DateTime? EndDate { get; set; } 
    }
    
}
