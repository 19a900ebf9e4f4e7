/*
 * Describes the email compose form with header, body and template selection, raising Send, Attach
 * and template change events, and able to close itself and check validity.
 */
namespace Qualetec.Windows.View.Email
{
    using Qualetec.Windows.Interfaces;
    using Qualetec.Windows.Plugins.ControlProvider;
    using Qualetec.Windows.Plugins.Interfaces;
    using System;

    using Qualetec.DorlaBex.Service.Common.DTO;

    public interface IEmailView : IModeView, IView, IFormHandler, ISuspendEvents, ICustomPropertyHandler, ICustomActionHandler
    {
        event EventHandler Send;

        event EventHandler Attach;

        event EventHandler TemplateSelectionChanged;

        string Title { get; set; }

        IEmailHeaderControl EmailHeader { get; }

        string Body { get; set; }

        /// <summary>
        /// TemplateId is write-only and nullable, so null can be set to clear it.
        /// </summary>
        Guid? TemplateId { set; }

        EmailTemplate SelectedEmailTemplate { get; }

        /// <summary>
        /// DocumentHtml is read-only, kept apart from the settable Body string.
        /// </summary>
        string DocumentHtml { get; }

        void CloseForm();

        bool IsValid();

        void InsertStyleSource(string styleSource);

    }
}
