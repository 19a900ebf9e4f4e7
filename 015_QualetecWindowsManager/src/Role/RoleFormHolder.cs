/*
 * Identifies the Role form by a fixed GUID and narrows the base add, edit and delete show checks
 * with the matching Role privilege. Each check asks the base first and calls ApplicationSession
 * only when the base allows the form. A privilege therefore never overrides a base refusal, and a
 * refused base check skips the privilege lookup entirely.
 */
using System;
using Qualetec.Windows;
using Qualetec.Windows.Common;
using TordeMex;

namespace Qualetec.Windows.Manager.Role
{
    public class RoleFormHolder : FormHolder
    {
        public RoleFormHolder()
            : base(Guid.Parse("c9033e56-a207-4c43-a8fd-ea6152d9a5af"))
        {
            base.FormName = "Role";
        }

        public override bool IsOkToShowAddForm()
        {
            var result = base.IsOkToShowAddForm();

            if (result)
                result = ApplicationSession.UserHasPrivilege(Privilege.Role_Add, true);

            return result;
        }

        public override bool IsOkToShowEditForm(Guid key)
        {
            var result = base.IsOkToShowEditForm(key);

            if (result)
                result = ApplicationSession.UserHasPrivilege(Privilege.Role_Modify, true);

            return result;
        }

        public override bool IsOkToShowDeleteForm(Guid key)
        {
            var result = base.IsOkToShowDeleteForm(key);

            if (result)
                result = ApplicationSession.UserHasPrivilege(Privilege.Role_Delete, true);

            return result;
        }
    }
}
