/*
 * Read-only balances and sales (or, for a supplier, purchase) totals.
 */
using System.Windows.Forms;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Customer;

namespace Qualetec.Windows.Presentation.Customer.Controls
{
    /// <summary>
    /// Serves both the customer and the supplier interfaces. A supplier's purchase totals are
    /// written into the same boxes that show a customer's sales.
    /// </summary>
    public class FinanceSummaryControl : FieldControl, IFinanceSummaryControl, View.Supplier.IFinanceSummaryControl
    {
        private readonly TextBox _due1, _due2, _due3, _due4, _due5, _month, _year, _lastYear, _lifeTime, _total;

        public FinanceSummaryControl()
        {
            // The boxes are created in this order: five ageing levels, then the total, then the
            // four period totals.
            _due1 = Show("Current"); _due2 = Show("30 days"); _due3 = Show("60 days"); _due4 = Show("90 days"); _due5 = Show("90+ days");
            _total = Show("Total balance");
            _month = Show("Month to date"); _year = Show("Year to date"); _lastYear = Show("Last year"); _lifeTime = Show("Life time");
        }

        /// <summary>
        /// Creates a captioned text box and makes it read-only, so every figure here is
        /// display-only.
        /// </summary>
        private TextBox Show(string label)
        {
            var box = TextField(label);
            box.ReadOnly = true;
            return box;
        }

        /// <summary>
        /// Each value is shown with N2, two decimals and group separators in the current culture;
        /// for example, 1500 becomes 1,500.00.
        /// </summary>
        public decimal BalanceDueLevel1 { set { _due1.Text = value.ToString("N2"); } }
        public decimal BalanceDueLevel2 { set { _due2.Text = value.ToString("N2"); } }
        public decimal BalanceDueLevel3 { set { _due3.Text = value.ToString("N2"); } }
        public decimal BalanceDueLevel4 { set { _due4.Text = value.ToString("N2"); } }
        public decimal BalanceDueLevel5 { set { _due5.Text = value.ToString("N2"); } }
        public decimal SalesMonthToDate { set { _month.Text = value.ToString("N2"); } }
        public decimal SalesYearToDate { set { _year.Text = value.ToString("N2"); } }
        public decimal SalesLastYear { set { _lastYear.Text = value.ToString("N2"); } }
        public decimal SalesLifeTime { set { _lifeTime.Text = value.ToString("N2"); } }
        public decimal TotalBalance { set { _total.Text = value.ToString("N2"); } }
        /// <summary>
        /// Passes through to the sales setters. The captions name only the period, so they suit
        /// purchases as well.
        /// </summary>
        public decimal PurchaseMonthToDate { set { SalesMonthToDate = value; } }
        public decimal PurchaseYearToDate { set { SalesYearToDate = value; } }
        public decimal PurchaseLastYear { set { SalesLastYear = value; } }
        public decimal PurchaseLifeTime { set { SalesLifeTime = value; } }
    }
}
