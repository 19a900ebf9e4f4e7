/*
 * Declares an SMS template: a name and a byte-array message, with no subject, unlike
 * IEmailTemplate.
 */
namespace Qualetec.DorlaBex.Model
{
    public interface ISMSTemplate : IDomainObject
    {
        string TemplateName { get; set; }
        byte[] Message { get; set; }
    }
}
