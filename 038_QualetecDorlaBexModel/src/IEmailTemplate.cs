/*
 * Declares an email template with a name, a subject line and a message body held as a byte array.
 */
namespace Qualetec.DorlaBex.Model
{
    public interface IEmailTemplate : IDomainObject
    {
        string TemplateName { get; set; }
        string Subject { get; set; }
        byte[] Message { get; set; }
    }
}
