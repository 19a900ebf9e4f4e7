/*
 * Customer statements: on Search the outstanding transactions of the chosen customer (or of every
 * customer) for the chosen period come from the accounts receivable service into the view, with
 * their total. DataNeeded hands the listed transactions to the caller (e.g. to print them).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Windows.Common.Presenter;
using Qualetec.Windows.View.Invoice;

namespace Qualetec.Windows.Presenter.Invoice
{
    /// <summary>
    /// Presenter for the customer statement screen. Search results are kept in _transactions until
    /// the next search, and DataNeeded hands them out.
    /// </summary>
    public class SearchInvoiceStatementPresenter : SearchPresenter<IInvoiceStatementView>
    {
        /// <summary>
        /// Starts empty, so DataNeeded before any search adds nothing.
        /// </summary>
        private FinanceSummary[] _transactions = new FinanceSummary[0];

        public SearchInvoiceStatementPresenter(IInvoiceStatementView view)
            : base(view)
        {
        }

        public override void PreparePresenter()
        {
            ViewTextHeaderName = "Customer Statement";
            View.Search += OnSearch;
            View.DataNeeded += OnDataNeeded;
            base.PreparePresenter();
        }

        private void OnSearch(object sender, EventArgs e)
        {
            // Only the first period pair is used, with Key as the month and Value as the year. A
            // missing list gives the pair (0, 0), and a 0 in either part sends null, so that part
            // is not filtered.
            var period = View.Periode == null ? default(KeyValuePair<int, int>) : View.Periode.FirstOrDefault();
            var response = Agent.AccountReceivableService.FindOutStandingTransaction(new FindOutStandingTransactionRequest
            {
                EntityId = View.CustomerId,
                OutstandingOnly = View.OutstandingOnly,
                Month = period.Key == 0 ? (int?)null : period.Key,
                Year = period.Value == 0 ? (int?)null : period.Value
            });
            // On failure the previous transactions stay, both in the view and for DataNeeded.
            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to load statement");
                return;
            }
            // A null result becomes an empty array, so the total is 0 and the header shows 0.
            _transactions = response.OutstandingTransactions ?? new FinanceSummary[0];
            View.DataSource = _transactions;
            // Each transaction adds all five balance-due levels, so levels of 10, 0, 5, 0 and 0
            // add 15 to the total.
            View.TotalOutstanding = _transactions.Sum(t => t.BalanceDueLevel1 + t.BalanceDueLevel2 + t.BalanceDueLevel3 + t.BalanceDueLevel4 + t.BalanceDueLevel5);
            View.HeaderText(string.Format("{0} ({1})", ViewTextHeaderName, _transactions.Length));
        }

        /// <summary>
        /// Appends to the caller's list without clearing it.
        /// </summary>
        private void OnDataNeeded(List<FinanceSummary> data)
        {
            data.AddRange(_transactions);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                View.Search -= OnSearch;
                View.DataNeeded -= OnDataNeeded;
            }
            base.Dispose(disposing);
        }
    }
}
