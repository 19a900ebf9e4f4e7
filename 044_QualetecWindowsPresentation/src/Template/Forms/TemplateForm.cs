/*
 * Add/edit a quote, work order or invoice template.
 */
using Qualetec.Windows.Common.Attributes;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.Template.Controls;
using Qualetec.Windows.View.Template;

namespace Qualetec.Windows.Presentation.Template.Forms
{
    /// <summary>
    /// Add/edit screen for any of the three template kinds. A single TemplateControl part serves
    /// all three view interfaces, and each of their explicit TemplateControl properties returns it.
    /// The constructor flag decides whether the number box is enabled.
    /// </summary>
    [AutoFormSettings(Title = "Template", FormBuilder = typeof(TemplateFormBuilder))]
    public class TemplateForm : ModeForm, IQuoteTemplateView, IWorkOrderTemplateView, IInvoiceTemplateView
    {
        private readonly TemplateControl _template;

        public TemplateForm(bool hasNumber)
        {
            _template = Part("Template", new TemplateControl());
            _template.DisplayNumber = hasNumber;
            ClientSize = new System.Drawing.Size(720, 560);
        }

        IQuoteTemplateControl IQuoteTemplateView.TemplateControl { get { return _template; } }
        IWorkOrderTemplateControl IWorkOrderTemplateView.TemplateControl { get { return _template; } }
        IInvoiceTemplateControl IInvoiceTemplateView.TemplateControl { get { return _template; } }

        public override void PrepareView()
        {
            // The template control, and so its line item grid, is set up before the base
            // PrepareView runs.
            _template.Setup();
            base.PrepareView();
        }
    }
}
