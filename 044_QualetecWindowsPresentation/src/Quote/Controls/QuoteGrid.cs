/*
 * The quote list of the manage screen.
 */
using System;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Quote;

namespace Qualetec.Windows.Presentation.Quote.Controls
{
    /// <summary>
    /// Manage-screen list of quote summaries. Only selection changes are wired here, raised again
    /// with the grid as the sender.
    /// </summary>
    public class QuoteGrid : GridControl<QuoteSummary>, IQuoteGrid
    {
        public QuoteGrid()
        {
            GridResult.SelectionChanged += (s, e) => { if (SelectionChanged != null) SelectionChanged(this, e); };
        }

        public event EventHandler SelectionChanged;
        public event EventHandler RejectQuote;
        public event EventHandler AcceptQuote;
        public event EventHandler Duplicate;

        /// <summary>
        /// Returns the base grid's Selected item, typed as a quote summary.
        /// </summary>
        public QuoteSummary SelectedQuote { get { return Selected; } }
        public bool AllowAcceptQuote { set { } }
        public bool AllowRejectQuote { set { } }
        public bool AllowDuplicate { set { } }
    }
}
