/*
 * Describes the sender, To and Cc address fields as plain strings.
 */
namespace Qualetec.Windows.View.Email
{
    public interface IEmailAddressControl
    {
        string MailFrom { get; set; }

        string MailTo { get; set; }

        string MailCc { get; set; }
    }
}
