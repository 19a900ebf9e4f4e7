/*
 * Add/edit quote, with accept and reject buttons beside the commit button.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Common.Attributes;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.Quote.Controls;
using Qualetec.Windows.View.Quote;

namespace Qualetec.Windows.Presentation.Quote.Forms
{
    /// <summary>
    /// The attribute ties this form to QuoteFormBuilder, which creates it whenever neither the form
    /// type nor the mode is Search or Select.
    /// </summary>
    [AutoFormSettings(Title = "Quote", FormBuilder = typeof(QuoteFormBuilder))]
    public class QuoteForm : ModeForm, IQuoteView
    {
        private readonly QuoteControl _quote;
        private readonly Button _accept = new Button { Text = "&Accept", AutoSize = true, Dock = DockStyle.Left };
        private readonly Button _reject = new Button { Text = "&Reject", AutoSize = true, Dock = DockStyle.Left };

        public QuoteForm()
        {
            _quote = Part("Quote", new QuoteControl());
            // Left docking lays out the last-added control first, so Accept ends up to the left of
            // Reject.
            ButtonContainer.Controls.Add(_reject);
            ButtonContainer.Controls.Add(_accept);
            // Button clicks are raised again with the form as the sender. The null checks skip the
            // raise when no handler is attached.
            _accept.Click += (s, e) => { if (AcceptQuote != null) AcceptQuote(this, e); };
            _reject.Click += (s, e) => { if (RejectQuote != null) RejectQuote(this, e); };
            ClientSize = new System.Drawing.Size(760, 640);
        }

        public event EventHandler AcceptQuote;
        public event EventHandler RejectQuote;

        public IQuoteControl QuoteControl { get { return _quote; } }
        public bool AllowAccept { set { _accept.Enabled = value; } }
        public bool AllowReject { set { _reject.Enabled = value; } }
        /// <summary>
        /// Disabling the quote control locks all its fields, including the line item grid, at once.
        /// </summary>
        public bool AllowModifyField { set { _quote.Enabled = value; } }

        /// <summary>
        /// The quote control's lists are loaded by Setup before the base preparation runs.
        /// </summary>
        public override void PrepareView()
        {
            _quote.Setup();
            base.PrepareView();
        }
    }
}
