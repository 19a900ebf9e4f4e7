/*
 * Declares the CommunicationLog grid whose Resend event passes the row to resend directly to
 * handlers.
 */
using System;
using System.ComponentModel;
using Qualetec.Windows.Interfaces;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.Windows.View.SMS
{
    public interface IMessageSentGrid : IGridControl<CommunicationLog>, ISynchronizeInvoke
    {
        event Action<CommunicationLog> Resend;
    }
}
