/*
 * Find quotes; accept, reject or duplicate the selected one.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.Quote.Controls;
using Qualetec.Windows.View.Quote;

namespace Qualetec.Windows.Presentation.Quote.Forms
{
    /// <summary>
    /// Quote search form with accept, reject and duplicate actions. It only forwards events and
    /// switches to whoever drives IManageQuoteView.
    /// </summary>
    public class ManageQuoteForm : SearchForm, IManageQuoteView
    {
        private readonly FindQuoteControl _search = new FindQuoteControl();
        private readonly QuoteGrid _grid = new QuoteGrid();
        private readonly Button _accept, _reject, _duplicate;

        public ManageQuoteForm()
        {
            Arrange(_search, _grid);
            // The events are passed as lambdas so their handlers are read when the lambdas run,
            // not while the constructor runs and nothing has subscribed yet.
            _accept = Action("&Accept", () => AcceptQuote);
            _reject = Action("&Reject", () => RejectQuote);
            // Accept and reject stay disabled until AllowAcceptQuote or AllowRejectQuote turns
            // them on. Duplicate is created after this line, so it starts enabled.
            _accept.Enabled = _reject.Enabled = false;   // until a new quote is selected
            _duplicate = Action("D&uplicate", () => Duplicate);
        }

        public event EventHandler RejectQuote;
        public event EventHandler AcceptQuote;
        public event EventHandler Duplicate;

        public IFindQuoteControl FindQuoteControl { get { return _search; } }
        public IQuoteGrid QuoteGrid { get { return _grid; } }
        /// <summary>
        /// Edit and delete pass through to the grid. The other three switches enable or disable the
        /// action buttons.
        /// </summary>
        public bool AllowEdit { set { _grid.AllowEdit = value; } }
        public bool AllowDelete { set { _grid.AllowDelete = value; } }
        public bool AllowAcceptQuote { set { _accept.Enabled = value; } }
        public bool AllowRejectQuote { set { _reject.Enabled = value; } }
        public bool AllowDuplicate { set { _duplicate.Enabled = value; } }
    }
}
