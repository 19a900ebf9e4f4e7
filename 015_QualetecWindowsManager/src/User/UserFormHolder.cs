/*
 * Identifies the User form by a fixed GUID and restricts its add, edit and delete forms with User
 * privileges. Each override keeps the base verdict when it is false. Otherwise it replaces that
 * verdict with ApplicationSession's answer for User_Add, User_Modify or User_Delete, so both
 * conditions must hold.
 */
using System;
using Qualetec.Windows;
using Qualetec.Windows.Common;
using TordeMex;

namespace Qualetec.Windows.Manager.User
{
    class UserFormHolder : FormHolder
    {
        internal UserFormHolder()
            : base(Guid.Parse("768ab6b9-e167-4ba8-9d5f-4db3519647d0"))
        {
            base.FormName = "User";
        }

        public override bool IsOkToShowAddForm()
        {
            var result = base.IsOkToShowAddForm();

            if (result)
                result = ApplicationSession.UserHasPrivilege(Privilege.User_Add, true);

            return result;
        }

        public override bool IsOkToShowEditForm(Guid key)
        {
            var result = base.IsOkToShowEditForm(key);

            if (result)
                result = ApplicationSession.UserHasPrivilege(Privilege.User_Modify, true);

            return result;
        }

        public override bool IsOkToShowDeleteForm(Guid key)
        {
            var result = base.IsOkToShowDeleteForm(key);

            if (result)
                result = ApplicationSession.UserHasPrivilege(Privilege.User_Delete, true);

            return result;
        }
    }
}
