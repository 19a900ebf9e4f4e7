/*
 * Identifies the invoice form to the form-holder base by a fixed GUID and the name "Invoice", and
 * tightens the add, edit and delete checks. Each check asks the base first, and only when that
 * passes does it require the matching invoice privilege from the application session, so a form
 * opens only when both agree.
 */
using Qualetec.Windows.Common;
using TordeMex;
using Qualetec.Windows.Interfaces;
using System;

namespace Qualetec.Windows.Manager.Invoice
{
    public class InvoiceFormHolder : FormHolder
    {
        public InvoiceFormHolder()
            : base(Guid.Parse("DCE2464B-E3B7-4AD7-B788-924928C847C2"))
        {
            this.FormName = "Invoice";
        }

        public override bool IsOkToShowAddForm()
        {
            var returnValue = base.IsOkToShowAddForm();

            // A false from the base short-circuits here, so the privilege lookup is skipped
            // entirely.
            if (returnValue)
            {
                returnValue = ApplicationSession.UserHasPrivilege(Privilege.AddInvoice, true);
            }
            return returnValue;
        }

        public override bool IsOkToShowEditForm(Guid key)
        {
            var returnValue = base.IsOkToShowEditForm(key);

            if (returnValue)
            {
                returnValue = ApplicationSession.UserHasPrivilege(Privilege.EditInvoice, true);
            }
            return returnValue;
        }

        public override bool IsOkToShowDeleteForm(Guid key)
        {
            var returnValue = base.IsOkToShowDeleteForm(key);

            if (returnValue)
            {
                returnValue = ApplicationSession.UserHasPrivilege(Privilege.DeleteInvoice, true);
            }
            return returnValue;
        }
    }
}
