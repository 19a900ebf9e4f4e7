/*
 * Registers the preference form under a fixed GUID and the name "Preference". The edit form opens
 * only when the base check passes and the session user holds the ManagePreferences privilege.
 */
using Qualetec.Windows.Interfaces;
using System;

namespace Qualetec.Windows.Manager.Preference
{
    public class PreferenceFormHolder : FormHolder
    {
        public PreferenceFormHolder()
            : base(Guid.Parse("74771359-0f4a-4536-901b-b3d434faaac6"))
        {
            this.FormName = "Preference";
        }

        public override bool IsOkToShowEditForm(Guid key)
        {
            bool returnValue = base.IsOkToShowEditForm(key);

            if (returnValue)
            {
                returnValue = Common.ApplicationSession.UserHasPrivilege(TordeMex.Privilege.ManagePreferences, true);
            }

            return returnValue;
        }
    }
}
