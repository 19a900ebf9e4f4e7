/*
 * Declares a recipient text field with a ContactSelectedTo event.
 */
using System;

namespace Qualetec.Windows.View.SMS
{
    public interface ISmsSelectedContactControl
    {
        event EventHandler ContactSelectedTo;

        string SmsTo { get; set; }
    }
}
