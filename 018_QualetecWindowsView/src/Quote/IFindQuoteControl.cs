/*
 * Quote search criteria: number, customer, quote-to, plate number, and optional status, date type,
 * date range and period. The control raises Search and Clear events and takes a write-only flag
 * that enables search.
 */
using System;

namespace Qualetec.Windows.View.Quote {
  public interface IFindQuoteControl {
    event EventHandler Search;
    event EventHandler Clear;
    string QuoteNumber { get; set; }
    Guid? CustomerId { get; set; }
    Guid? QuoteTo { get; set; }
    string VehiclePlateNumber { get; set; }
    int? DateTypeFilter { get; set; }
    DateTime? StartDate { get; set; }
    DateTime? EndDate { get; set; }
    int? Period { get; set; }
    bool AllowSearch { set; }
    int? StatusId { get; set; }
  }
}
