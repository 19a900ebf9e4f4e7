/*
 * Contact form holder: a fixed GUID, the name "Contact", and add, edit and delete checks. Each
 * check requires the base check to pass and then the matching AddContact, EditContact or
 * DeleteContact privilege.
 */
using System;
using Qualetec.Windows.Common;
using Qualetec.Windows.Common.Manager;

namespace Qualetec.Windows.Manager.Contact
{
    public class ContactFormHolder : FormHolder
    {
        public ContactFormHolder()
            : base(new Guid("1eac92f5-d681-48e6-a449-a3a73a8fb505"))
        {
            FormName = "Contact";
        }

        public override bool IsOkToShowAddForm()
        {
            bool isOKToShow = base.IsOkToShowAddForm();

            // If the base check is false, the method returns false without asking the session. If
            // the base check is true but AddContact is missing, it also returns false.
            if (isOKToShow)
            {
                isOKToShow = ApplicationSession.UserHasPrivilege(TordeMex.Privilege.AddContact);
            }

            return isOKToShow;
        }
        public override bool IsOkToShowEditForm(Guid key)
        {
            // The key reaches only the base check, so the privilege test does not depend on which
            // record is edited.
            bool isOKToShow = base.IsOkToShowEditForm(key);

            if (isOKToShow)
            {
                isOKToShow = ApplicationSession.UserHasPrivilege(TordeMex.Privilege.EditContact);
            }

            return isOKToShow;
        }
        public override bool IsOkToShowDeleteForm(Guid key)
        {
            bool isOKToShow = base.IsOkToShowDeleteForm(key);

            if (isOKToShow)
            {
                isOKToShow = ApplicationSession.UserHasPrivilege(TordeMex.Privilege.DeleteContact);
            }

            return isOKToShow;
        }
    }
}
