/*
 * Identifies the Vehicle form by a fixed GUID and checks Vehicle privileges after the base add,
 * edit and delete checks pass. The result starts as the base answer. ApplicationSession is
 * consulted only when that answer is true, so a false from the base returns immediately and the
 * privilege decides otherwise.
 */
using System;
using Qualetec.Windows;
using Qualetec.Windows.Common;
using TordeMex;

namespace Qualetec.Windows.Manager.Vehicle
{
    public class VehicleFormHolder : FormHolder
    {
        public VehicleFormHolder()
            : base(Guid.Parse("5F8770FC-C316-4D86-B628-7F451E68DC3C"))
        {
            base.FormName = "Vehicle";
        }

        public override bool IsOkToShowAddForm()
        {
            var result = base.IsOkToShowAddForm();

            if (result)
                result = ApplicationSession.UserHasPrivilege(Privilege.Vehicle_Add, true);

            return result;
        }

        public override bool IsOkToShowEditForm(Guid key)
        {
            var result = base.IsOkToShowEditForm(key);

            if (result)
                result = ApplicationSession.UserHasPrivilege(Privilege.Vehicle_Modify, true);

            return result;
        }

        public override bool IsOkToShowDeleteForm(Guid key)
        {
            var result = base.IsOkToShowDeleteForm(key);

            if (result)
                result = ApplicationSession.UserHasPrivilege(Privilege.Vehicle_Delete, true);

            return result;
        }
    }
}
