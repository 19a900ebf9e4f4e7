/*
 * Supplier statements (aged payables).
 */
using System;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.SupplierInvoice;

namespace Qualetec.Windows.Presentation.SupplierInvoice.Forms
{
    /// <summary>
    /// Supplier statement screen built on the shared StatementForm. PrepareView loads the supplier
    /// summaries into the base form's Parties before the base preparation runs. SupplierId maps to
    /// the base form's PartyId.
    /// </summary>
    public class SupplierInvoiceStatementForm : StatementForm, ISupplierInvoiceStatementView
    {
        /// <summary>
        /// SupplierName is the same member the supplier combos elsewhere display, handed to the
        /// base form for the party list.
        /// </summary>
        public SupplierInvoiceStatementForm() : base("SupplierName")
        {
        }

        public Guid? SupplierId { get { return PartyId; } set { PartyId = value; } }

        public override void PrepareView()
        {
            var response = Agent.AccountPayableService.FindSupplierSummary(new FindSupplierSummaryRequest());
            // On a failed response Parties is left as it was.
            if (response.Success) Parties = response.Suppliers;
            base.PrepareView();
        }
    }
}
