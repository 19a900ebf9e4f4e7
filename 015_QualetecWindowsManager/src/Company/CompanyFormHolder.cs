/*
 * Company form holder: a fixed GUID, the name "Company", and an edit check that adds the
 * ManageCompany privilege on top of the base check.
 */
using System;
using Qualetec.Windows.Common;
using Qualetec.Windows.Common.Manager;

namespace Qualetec.Windows.Manager.Company
{
    public class CompanyFormHolder : FormHolder
    {
        public CompanyFormHolder()
            : base(new Guid("0a09a435-634e-4537-90fa-76b3343ad853"))
        {
            FormName = "Company";
        }
        public override bool IsOkToShowEditForm(Guid key)
        {
            bool isOKToShow = base.IsOkToShowEditForm(key);

            // The privilege is queried only when the base check passes, so a base false stays
            // false.
            if (isOKToShow)
            {
                isOKToShow = ApplicationSession.UserHasPrivilege(TordeMex.Privilege.ManageCompany);
            }

            return isOKToShow;
        }
    }
}
