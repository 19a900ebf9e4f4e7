/*
 * Describes a template search box by name, raising Search and Clear.
 */
namespace Qualetec.Windows.View.Email
{
    using System;

    public interface IFindEmailTemplateControl
    {
        event EventHandler Search;

        event EventHandler Clear;

        string TemplateName { get; set; }
    }
}
