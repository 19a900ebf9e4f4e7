/*
 * Declares a display-only supplier finance panel; every member is a setter-only decimal, five
 * balance due levels, four purchase totals and a total balance, so values are pushed in and can't
 * be read back through it.
 */
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.Windows.View.Supplier
{
    public interface IFinanceSummaryControl    
    {
        decimal BalanceDueLevel1 { set; }

        decimal BalanceDueLevel2 { set; }

        decimal BalanceDueLevel3 { set; }

        decimal BalanceDueLevel4 { set; }

        decimal BalanceDueLevel5 { set; }

        decimal PurchaseMonthToDate { set; }

        decimal PurchaseYearToDate { set; }

        decimal PurchaseLastYear { set; }

        decimal PurchaseLifeTime { set; }

        decimal TotalBalance { set; }
    }
}
