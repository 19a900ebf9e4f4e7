/*
 * Describes the email header: it extends the address fields with a subject and a WinForms
 * attachment list and image list, raising events to open, add or remove attachments and pick
 * recipients.
 */
namespace Qualetec.Windows.View.Email
{
    using System;
    using System.Windows.Forms;

    public interface IEmailHeaderControl : IEmailAddressControl
    {
        event EventHandler Open;

        event EventHandler Remove;

        event EventHandler Add;

        event EventHandler SelectTo;

        event EventHandler SelectCc;

        string Subject { get; set; }

        ListView Attachments { get; }

        ImageList ImageList { get; }

        bool AllowOpenAttachment { set; }

        bool AllowRemoveAttachment { set; }
    }
}
