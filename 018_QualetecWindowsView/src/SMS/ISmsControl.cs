/*
 * Declares the compose panel: recipients, message text and template id are read/write, balance and
 * the message length and recipient limits are setter-only, and template selection changes raise an
 * event.
 */
using System;
using System.Collections.Generic;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.Windows.View.SMS
{
    public interface ISmsControl
    {
        event EventHandler TemplateSelectionChanged;

        IEnumerable<ContactSummary> To { get; set; }

        string Message { get; set; }
        
        SmsTemplate SelectedTemplate { get; }

        decimal BalanceLeft { set; }

        int MaxMessageLength {set; }

        int MaxDestination { set; }

        Nullable<Guid> SmsTemplateId { get; set; }
    }
}
