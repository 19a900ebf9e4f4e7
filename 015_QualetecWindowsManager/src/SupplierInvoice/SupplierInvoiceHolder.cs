/*
 * Identifies the Supplier Invoice form by a fixed GUID and layers SupplierInvoice privileges over
 * the base show checks. For add, edit and delete, the base result is computed first. The matching
 * Add, Modify or Delete privilege is requested from ApplicationSession only when that result is
 * true, so either check alone can block the form.
 */
using System;
using Qualetec.Windows;
using Qualetec.Windows.Common;
using TordeMex;

namespace Qualetec.Windows.Manager.SupplierInvoice
{
    public class SupplierInvoiceHolder : FormHolder
    {
        public SupplierInvoiceHolder()
            : base(Guid.Parse("7cd3bed2-dfc1-44c7-be60-9fca7c7228ff"))
        {
            base.FormName = "Supplier Invoice";
        }

        public override bool IsOkToShowAddForm()
        {
            var result = base.IsOkToShowAddForm();

            if (result)
                result = ApplicationSession.UserHasPrivilege(Privilege.SupplierInvoice_Add, true);

            return result;
        }

        public override bool IsOkToShowEditForm(Guid key)
        {
            var result = base.IsOkToShowEditForm(key);

            if (result)
                result = ApplicationSession.UserHasPrivilege(Privilege.SupplierInvoice_Modify, true);

            return result;
        }

        public override bool IsOkToShowDeleteForm(Guid key)
        {
            var result = base.IsOkToShowDeleteForm(key);

            if (result)
                result = ApplicationSession.UserHasPrivilege(Privilege.SupplierInvoice_Delete, true);

            return result;
        }
    }
}
