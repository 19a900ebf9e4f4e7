/*
 * Restricts the product/service add, edit and delete forms to users with the matching privilege.
 * Each override first takes the base FormHolder answer and, only if that is true, asks
 * ApplicationSession.UserHasPrivilege for Privilege._36_FRMPRODUCT_MNG_ADD,
 * _37_FRMPRODUCT_MNG_EDIT or _38_FRMPRODUCT_MNG_DEL.
 */
using System;
using Qualetec.Windows.Common;
using Qualetec.Windows.Common.Manager;
using TordeMex;

namespace Qualetec.Windows.Manager.Product
{
    public class ProductFormHolder : FormHolder
    {
        public ProductFormHolder() : base(Guid.Parse("698B320D-48B7-4CC2-B067-A178C08295C4"))
        {
            this.FormName = "Product/Service";
        }

        public override bool IsOkToShowAddForm()
        {
            bool returnValue = base.IsOkToShowAddForm();

            // The privilege is asked for only after the base allows the form, so a base refusal is
            // returned unchanged and the privilege lookup is skipped.
            if (returnValue)
            {
                returnValue = (ApplicationSession.UserHasPrivilege(Privilege._36_FRMPRODUCT_MNG_ADD, true));
            }

            return returnValue;
        }

        public override bool IsOkToShowEditForm(Guid key)
        {
            bool returnValue = base.IsOkToShowEditForm(key);

            if (returnValue)
            {
                returnValue = (ApplicationSession.UserHasPrivilege(Privilege._37_FRMPRODUCT_MNG_EDIT, true));
            }

            return returnValue;
        }

        public override bool IsOkToShowDeleteForm(Guid key)
        {
            bool returnValue = base.IsOkToShowDeleteForm(key);

            if (returnValue)
            {
                returnValue = (ApplicationSession.UserHasPrivilege(Privilege._38_FRMPRODUCT_MNG_DEL, true));
            }

            return returnValue;
        }
    }
}
