/*
 * Controls whether the quote add, edit and delete forms may open. Each override takes the base
 * FormHolder result and, only when it is true, replaces it with
 * ApplicationSession.UserHasPrivilege for Privilege._27_QUOTE_MNG_ADD, _28_QUOTE_MNG_EDIT or
 * _29_QUOTE_MNG_DEL. A form opens only when both checks pass.
 */
using System;
using Qualetec.Windows.Common;
using Qualetec.Windows.Common.Manager;
using TordeMex;

namespace Qualetec.Windows.Manager.Quote
{
    public class QuoteFormHolder : FormHolder
    {
        public QuoteFormHolder() : base(Guid.Parse("f6403ba8-19e2-489d-bacf-beea0a54bc95"))
        {
            this.FormName = "Quote";
        }

        public override bool IsOkToShowAddForm()
        {
            bool returnValue = base.IsOkToShowAddForm();

            if (returnValue)
            {
                returnValue = ApplicationSession.UserHasPrivilege(Privilege._27_QUOTE_MNG_ADD, true);
            }

            return returnValue;
        }

        public override bool IsOkToShowEditForm(Guid key)
        {
            bool returnValue = base.IsOkToShowEditForm(key);

            if (returnValue)
            {
                returnValue = ApplicationSession.UserHasPrivilege(Privilege._28_QUOTE_MNG_EDIT, true);
            }

            return returnValue;
        }

        public override bool IsOkToShowDeleteForm(Guid key)
        {
            // The record key goes only to the base check; the privilege test is the same for every
            // quote.
            bool returnValue = base.IsOkToShowDeleteForm(key);

            if (returnValue)
            {
                returnValue = ApplicationSession.UserHasPrivilege(Privilege._29_QUOTE_MNG_DEL, true);
            }

            return returnValue;
        }
    }
}
