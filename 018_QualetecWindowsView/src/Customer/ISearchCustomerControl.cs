/*
 * Describes customer search criteria: code and name text, optional sales and balance filters, an
 * inactive toggle and an optional date filter, date range or period.
 */
namespace Qualetec.Windows.View.Customer
{
    using System;

    public interface ISearchCustomerControl
    {
        event EventHandler Search;

        event EventHandler Clear;

        string CustomerCode { get; set; }

        String CustomerName { get; set; }

        int? SalesTransaction { get; set; }

        int? BalanceDue { get; set; }

        bool IncludeInActive { get; set; }

        int? DateTypeFilter { get; set; }

        DateTime? StartDate { get; set; }

        DateTime? EndDate { get; set; }

        int? Period { get; set; }

        void CustomerFocus();
    }
}
