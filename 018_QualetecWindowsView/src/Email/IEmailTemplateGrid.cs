/*
 * Describes a bindable EmailTemplate grid raising selection, button, adding and disposal events
 * and exposing the selected template.
 */
namespace Qualetec.Windows.View.Email
{
    using Qualetec.Windows.Controls.Button;
    using Qualetec.Windows.Interfaces;

    using Qualetec.DorlaBex.Service.Common.DTO;
    using System;

    public interface IEmailTemplateGrid : IGridControl<EmailTemplate>, IControlDataBinding
    {
        event EventHandler SelectionChanged;
        event ButtonClickEventHandler ButtonClick;

        event EventHandler Adding;
        event EventHandler Disposed;

        EmailTemplate SelectedEmailTemplate { get; }

        /// <summary>
        /// RaiseAdding lets outside code fire Adding, since C# only lets the declaring class raise
        /// an event directly.
        /// </summary>
        void RaiseAdding();
    }
}
