/*
 * Describes a composite of a template grid and a template detail editor, with a write-only
 * selection switch.
 */
namespace Qualetec.Windows.View.Email
{
    using System;

    public interface IEmailTemplateControl
    {
        event EventHandler Disposed;

        IEmailTemplateGrid EmailTemplateGrid { get; }

        IEmailTemplateDetailControl TemplateDetail { get; }

        bool AllowSelection { set; }
    }
}
