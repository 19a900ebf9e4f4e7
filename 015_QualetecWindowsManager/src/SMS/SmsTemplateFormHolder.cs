/*
 * Guards the SMS template add and edit forms. Each override keeps the base FormHolder result and,
 * only when it is true, also requires ApplicationSession.UserHasPrivilege with
 * Privilege._45_PROVISIONSMS_MNG_ADD, which both checks use. Delete is not overridden, so the base
 * decides it alone.
 */
using System;
using Qualetec.Windows.Common;
using Qualetec.Windows.Common.Manager;
using TordeMex;

namespace Qualetec.Windows.Manager.SMS
{
    /// <summary>
    /// Form holder class
    /// </summary>
    internal class SmsTemplateFormHolder : FormHolder
    {
        public SmsTemplateFormHolder()
            : base(Guid.Parse("6E275ACF-17BD-4CEE-8020-1F874D960AC1"))
        {
            this.FormName = "SMS Template";
        }

        public override bool IsOkToShowAddForm()
        {
            bool returnValue = base.IsOkToShowAddForm();

            if (returnValue)
            {
                returnValue = (ApplicationSession.UserHasPrivilege(Privilege._45_PROVISIONSMS_MNG_ADD, true));
            }

            return returnValue;
        }

        public override bool IsOkToShowEditForm(Guid key)
        {
            bool returnValue = base.IsOkToShowEditForm(key);

            if (returnValue)
            {

                returnValue = (ApplicationSession.UserHasPrivilege(Privilege._45_PROVISIONSMS_MNG_ADD, true));
            }

            return returnValue;
        }
    }
}
