/*
 * Identifies the Supplier form by a fixed GUID and adds Supplier privilege checks on top of the
 * base add, edit and delete checks. Each method returns false as soon as the base refuses. Only
 * when the base allows the form does it ask ApplicationSession for the Add, Modify or Delete
 * privilege, whose answer becomes the result.
 */
using System;
using Qualetec.Windows;
using Qualetec.Windows.Common;
using TordeMex;

namespace Qualetec.Windows.Manager.Supplier
{
    public class SupplierFormHolder : FormHolder
    {
        public SupplierFormHolder()
            : base(Guid.Parse("c43b8085-95c0-4be5-bda6-b51759cbcae8"))
        {
            base.FormName = "Supplier";
        }

        public override bool IsOkToShowAddForm()
        {
            var result = base.IsOkToShowAddForm();

            if (result)
                result = ApplicationSession.UserHasPrivilege(Privilege.Supplier_Add, true);

            return result;
        }

        public override bool IsOkToShowEditForm(Guid key)
        {
            var result = base.IsOkToShowEditForm(key);

            if (result)
                result = ApplicationSession.UserHasPrivilege(Privilege.Supplier_Modify, true);

            return result;
        }

        public override bool IsOkToShowDeleteForm(Guid key)
        {
            var result = base.IsOkToShowDeleteForm(key);

            if (result)
                result = ApplicationSession.UserHasPrivilege(Privilege.Supplier_Delete, true);

            return result;
        }
    }
}
