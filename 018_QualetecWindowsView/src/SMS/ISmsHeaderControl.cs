/*
 * Declares a recipient header with its text and a SelectTo event.
 */
using System;

namespace Qualetec.Windows.View.SMS
{
    public interface ISmsHeaderControl
    {
        event EventHandler SelectTo;

        string SmsTo { get; set; }
    }
}
