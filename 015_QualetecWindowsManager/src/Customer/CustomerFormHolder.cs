/*
 * Customer form holder, internal to the assembly: a fixed GUID, the name "Customer", and add, edit
 * and delete checks. These checks layer the AddCustomer, EditCustomer and DeleteCustomer
 * privileges over the base checks.
 */
using System;
using Qualetec.Windows.Common;
using Qualetec.Windows.Common.Manager;

namespace Qualetec.Windows.Manager.Customer
{
    class CustomerFormHolder : FormHolder
    {

        /// <summary>
        /// The internal constructor limits creation to this assembly, where CustomerManager builds
        /// one.
        /// </summary>
        internal CustomerFormHolder()
            : base(new Guid( "DA19DC19-E7E1-4CAE-AB74-AF3C0E6B8320"))
        {
            FormName = "Customer";
        }
        public override bool IsOkToShowAddForm()
        {
            bool isOKToShow = base.IsOkToShowAddForm();

            if (isOKToShow)
            {
                isOKToShow = ApplicationSession.UserHasPrivilege(TordeMex.Privilege.AddCustomer);
            }

            return isOKToShow;
        }
        public override bool IsOkToShowEditForm(Guid key)
        {
            bool isOKToShow = base.IsOkToShowEditForm(key);

            if (isOKToShow)
            {
                isOKToShow = ApplicationSession.UserHasPrivilege(TordeMex.Privilege.EditCustomer);
            }

            return isOKToShow;
        }
        public override bool IsOkToShowDeleteForm(Guid key)
        {
            bool isOKToShow = base.IsOkToShowDeleteForm(key);

            // Example: if the base delete check is true and DeleteCustomer is missing, the result
            // is false. If the base check is false, the privilege query is skipped entirely.
            if (isOKToShow)
            {
                isOKToShow = ApplicationSession.UserHasPrivilege(TordeMex.Privilege.DeleteCustomer);
            }

            return isOKToShow;
        }
    }
}
