/*
 * Registers the Work Order form with the form-holder base under a fixed GUID and adds privilege
 * checks to its add, edit and delete permission tests. Each override asks the base first, and only
 * if the base allows the action does it call ApplicationSession.UserHasPrivilege with the matching
 * work-order privilege, so both checks must pass.
 */
using System;

using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Common.Events;
using Qualetec.Windows.Common;

namespace Qualetec.Windows.Manager.WorkOrder
{
    public class WorkOrderFormHolder : FormHolder
    {

        public WorkOrderFormHolder() : base(Guid.Parse("B9437B46-D61F-4345-AE92-7808940CDE55"))
        {
            FormName = "Work Order";
        }

        public override bool IsOkToShowAddForm()
        {
            // Running the base check first means the privilege lookup is skipped whenever the base
            // refuses; the edit and delete overrides follow the same order.
            bool isOK = base.IsOkToShowAddForm();
            if (isOK)
                isOK = ApplicationSession.UserHasPrivilege(TordeMex.Privilege.WorkOrderAdd, true);
            return (isOK);
        }

        public override bool IsOkToShowEditForm(Guid key)
        {
            bool isOK = base.IsOkToShowEditForm(key);
            if (isOK)
                isOK = ApplicationSession.UserHasPrivilege(TordeMex.Privilege.WorkOrderEdit, true);

            return (isOK);
        }

        public override bool IsOkToShowDeleteForm(Guid key)
        {
            bool isOK = base.IsOkToShowDeleteForm(key);
            if (isOK)
                isOK = ApplicationSession.UserHasPrivilege(TordeMex.Privilege.WorkOrderDelete, true);

            return (isOK);
        }
        
    }
}
