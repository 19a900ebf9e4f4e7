namespace Qualetec.Windows.View.Email
{
    using System;
    using Qualetec.Windows.Interfaces;

    public interface IEmailTemplateDetailControl : IControlDataBinding
    {
        event EventHandler Disposed;

        event EventHandler DataChanged;

        event EventHandler Cancel;

        event EventHandler Cancelled;

        event EventHandler Save;

        event EventHandler Saved;

        string TemplateName { get; set; }

        string Subject { get; set; }

        string Template { get; set; }

        /// <summary>
        /// Gets or sets the allow save.
        /// </summary>
        /// <value>The allow save.</value>
        bool AllowSave { get; set; }

        /// <summary>
        /// Sets the allow cancle.
        /// </summary>
        /// <value>The allow cancle.</value>
        bool AllowCancle { set; }

        /// <summary>
        /// Sets a value indicating whether [allow edit].
        /// </summary>
        /// <value><c>true</c> if [allow edit]; otherwise, <c>false</c>.</value>
        bool AllowEdit { set; }

        bool IsValid();

        void RaiseCancelled();

        void RaiseSaved();

        void NotifyCommit();
    }
}
