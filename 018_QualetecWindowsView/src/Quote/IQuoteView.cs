/*
 * Declares the quote form, which holds one IQuoteControl and adds accept and reject events with
 * setter-only switches on top of the mode, form, event suspension, custom property and action and
 * data binding contracts.
 */
using System;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Plugins.Interfaces;
using Qualetec.Windows.Plugins.ControlProvider;

namespace Qualetec.Windows.View.Quote
{
    public interface IQuoteView : IModeView, IView, IFormHandler, ISuspendEvents, ICustomPropertyHandler, ICustomActionHandler, IControlDataBinding
    {
        IQuoteControl QuoteControl { get; }

        bool AllowAccept { set; }

        bool AllowReject { set; }

        event EventHandler AcceptQuote;

        event EventHandler RejectQuote;

        /// <summary>
        /// Allow user to edit primary customer and quote to fields
        /// </summary>
        bool AllowModifyField { set; }
    }
}
