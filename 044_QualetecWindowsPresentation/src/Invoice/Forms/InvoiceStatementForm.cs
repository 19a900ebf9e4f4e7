/*
 * Customer statements.
 */
using System;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Invoice;

namespace Qualetec.Windows.Presentation.Invoice.Forms
{
    public class InvoiceStatementForm : StatementForm, IInvoiceStatementView
    {
        /// <summary>
        /// StatementForm is given "CustomerName", the property name of the customer summaries that
        /// PrepareView hands it as Parties.
        /// </summary>
        public InvoiceStatementForm() : base("CustomerName")
        {
        }

        /// <summary>
        /// CustomerId is the base PartyId under a customer name.
        /// </summary>
        public Guid? CustomerId { get { return PartyId; } set { PartyId = value; } }

        public override void PrepareView()
        {
            // The customers are fetched before the base preparation runs; if the call fails,
            // Parties is left as it was.
            var response = Agent.AccountReceivableService.FindCustomerSummary(new FindCustomerSummaryRequest());
            if (response.Success) Parties = response.Customers;
            base.PrepareView();
        }
    }
}
