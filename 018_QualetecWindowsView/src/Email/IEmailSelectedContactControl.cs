/*
 * Holds To and Cc strings and raises an event when a contact is chosen for either.
 */
using System;

namespace Qualetec.Windows.View.Email
{
    public interface IEmailSelectedContactControl 
    {
        event EventHandler ContactSelectedTo;
        event EventHandler ContactSelectedCc;

        string MailTo { get; set; }
        string MailCc { get; set; }
    }
}
