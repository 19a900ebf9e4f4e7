/*
 * Decides whether the purchase order add, edit and delete forms may open. The base FormHolder
 * check runs first and, only if it passes, the user must also hold Privilege._39_WO_MNG_ADD,
 * _40_WO_MNG_EDIT or _41_WO_MNG_DEL respectively. The constructor fixes the holder's GUID and sets
 * its form name.
 */
using System;
using Qualetec.Windows.Common;
using Qualetec.Windows.Common.Manager;
using TordeMex;

namespace Qualetec.Windows.Manager.PurchaseOrder
{
    public class PurchaseOrderFormHolder : FormHolder
    {
        public PurchaseOrderFormHolder() : base(Guid.Parse("94ace050-79d9-48f8-8ce9-56415e01d75d"))
        {
            this.FormName = "Purchase Order";
        }

        public override bool IsOkToShowAddForm()
        {
            bool returnValue = base.IsOkToShowAddForm();

            if (returnValue)
            {
                returnValue = (ApplicationSession.UserHasPrivilege(Privilege._39_WO_MNG_ADD, true));
            }

            return returnValue;
        }

        public override bool IsOkToShowEditForm(Guid key)
        {
            // The key goes only to the base check; the privilege test does not depend on which
            // record is opened.
            bool returnValue = base.IsOkToShowEditForm(key);

            if (returnValue)
            {
                returnValue = (ApplicationSession.UserHasPrivilege(Privilege._40_WO_MNG_EDIT, true));
            }

            return returnValue;
        }

        public override bool IsOkToShowDeleteForm(Guid key)
        {
            bool returnValue = base.IsOkToShowDeleteForm(key);

            if (returnValue)
            {

                returnValue = (ApplicationSession.UserHasPrivilege(Privilege._41_WO_MNG_DEL, true));
            }

            return returnValue;
        }
    }
}
