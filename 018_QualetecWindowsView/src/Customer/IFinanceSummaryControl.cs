/*
 * Describes a display of customer balances and sales totals; every member is write-only, so values
 * only flow into it.
 */
namespace Qualetec.Windows.View.Customer
{
    public interface IFinanceSummaryControl
    {
        decimal BalanceDueLevel1 { set; }
        decimal BalanceDueLevel2 { set; }
        decimal BalanceDueLevel3 { set; }
        decimal BalanceDueLevel4 { set; }
        decimal BalanceDueLevel5 { set; }

        decimal SalesMonthToDate { set; }

        decimal SalesYearToDate { set; }

        decimal SalesLastYear { set; }

        decimal SalesLifeTime { set; }

        decimal TotalBalance { set; }

    }
}
