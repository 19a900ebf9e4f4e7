/*
 * Registers the statements form with the form-holder base under a fixed GUID and the display name
 * "Statements".
 */
using Qualetec.Windows.Interfaces;
using System;

namespace Qualetec.Windows.Manager.Invoice
{
    class InvoiceStatementFormHolder : FormHolder
    {
        public InvoiceStatementFormHolder()
            : base(Guid.Parse("02CBFF03-CC70-4976-929C-5A1E566D1FEE"))
        {
            this.FormName = "Statements";
        }
    }
}
