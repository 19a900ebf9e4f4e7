/*
 * Identifies the payment term form by a fixed GUID and the name "Payment Term", and narrows the
 * base add, edit and delete checks. Each check first asks the base, then, only if that succeeds,
 * requires the matching payment terms privilege from the application session. A false from either
 * step blocks the form.
 */
using Qualetec.Windows.Common;
using TordeMex;
using Qualetec.Windows.Interfaces;
using System;

namespace Qualetec.Windows.Manager.PaymentTerm
{
    public class PaymentTermFormHolder : FormHolder
    {
        public PaymentTermFormHolder()
            : base(Guid.Parse("0d4b465f-859e-4a4c-9dd7-ebc65e94a856"))
        {
            this.FormName = "Payment Term";
        }

        public override bool IsOkToShowAddForm()
        {
            var returnValue = base.IsOkToShowAddForm();

            if (returnValue)
            {
                // The second argument is true in every check in this file; what it means is
                // defined by UserHasPrivilege.
                returnValue = ApplicationSession.UserHasPrivilege(Privilege.AddPaymentTerms, true);
            }
            return returnValue;
        }

        public override bool IsOkToShowEditForm(Guid key)
        {
            var returnValue = base.IsOkToShowEditForm(key);

            if (returnValue)
            {
                returnValue = ApplicationSession.UserHasPrivilege(Privilege.EditPaymentTerms, true);
            }
            return returnValue;
        }

        public override bool IsOkToShowDeleteForm(Guid key)
        {
            var returnValue = base.IsOkToShowDeleteForm(key);

            if (returnValue)
            {
                returnValue = ApplicationSession.UserHasPrivilege(Privilege.DeletePaymentTerms, true);
            }
            return returnValue;
        }
    }
}
