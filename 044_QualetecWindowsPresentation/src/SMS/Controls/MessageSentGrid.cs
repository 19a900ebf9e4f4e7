/*
 * The sent-message log; Resend asks for the selected message to be sent again.
 */
using System;
using System.Windows.Forms;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.SMS;

namespace Qualetec.Windows.Presentation.SMS.Controls
{
    /// <summary>
    /// Sent SMS log with its own Resend button in place of the base grid buttons.
    /// </summary>
    public class MessageSentGrid : GridControl<CommunicationLog>, IMessageSentGrid
    {
        public MessageSentGrid()
        {
            DisplayButtons = false;
            var resend = new Button { Text = "&Resend", Dock = DockStyle.Bottom };
            // Nothing is raised when no row is selected; the handler gets the selected log entry
            // itself, not a sender.
            resend.Click += (s, e) => { if (Resend != null && Selected != null) Resend(Selected); };
            Controls.Add(resend);
        }

        public event Action<CommunicationLog> Resend;
    }
}
