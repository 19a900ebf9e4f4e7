/*
 * Find quote, work order and invoice templates, one tab each.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Controls.Grid;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.Template.Controls;
using Qualetec.Windows.View.Template;

namespace Qualetec.Windows.Presentation.Template.Forms
{
    /// <summary>
    /// Template search screen with the criteria control docked on top and a tab control filling the
    /// rest, holding one grid each for quotes, work orders and invoices. Tab changes are re-raised
    /// as TabSelectionChanged, and grid button clicks go on through the base's RaiseButtonClick.
    /// The counter setters put a record count into each tab's caption, and edit and delete
    /// permission apply to all three grids at once.
    /// </summary>
    public class ManageTemplateForm : SearchForm, IManageTemplateView
    {
        private readonly FindTemplateControl _search = new FindTemplateControl();
        private readonly QuoteTemplateGrid _quotes = new QuoteTemplateGrid();
        private readonly WorkOrderTemplateGrid _workOrders = new WorkOrderTemplateGrid();
        private readonly InvoiceTemplateGrid _invoices = new InvoiceTemplateGrid();
        private readonly TabControl _tabs = new TabControl { Dock = DockStyle.Fill };

        public ManageTemplateForm()
        {
            // Windows Forms lays out docked controls by their order in Controls, so swapping these
            // two Add calls changes how the top strip and the filling tabs share the space.
            Controls.Add(_tabs);
            _search.Dock = DockStyle.Top;
            Controls.Add(_search);
            AddTab("Quote", _quotes);
            AddTab("Work order", _workOrders);
            AddTab("Invoice", _invoices);
            _tabs.SelectedIndexChanged += (s, e) => { if (TabSelectionChanged != null) TabSelectionChanged(this, e); };
        }

        public event EventHandler TabSelectionChanged;

        public IFindTemplateControl FindTemplateControl { get { return _search; } }
        public IQuoteTemplateGrid QuoteTemplateGrid { get { return _quotes; } }
        public IWorkOrderTemplateGrid WorkOrderTemplateGrid { get { return _workOrders; } }
        public IInvoiceTemplateGrid InvoiceTemplateGrid { get { return _invoices; } }
        /// <summary>
        /// The tab index is cast straight to TemplateTab and back, so TemplateTab values follow the
        /// order the constructor adds the tabs: quote 0, work order 1, invoice 2.
        /// </summary>
        public TemplateTab SelectedTab { get { return (TemplateTab)_tabs.SelectedIndex; } set { _tabs.SelectedIndex = (int)value; } }
        /// <summary>
        /// The counters address the tabs by fixed index in that same order; setting QuoteCounter to
        /// 5 captions the first tab "Quote (5)".
        /// </summary>
        public int QuoteCounter { set { _tabs.TabPages[0].Text = string.Format("Quote ({0})", value); } }
        public int WorkOrderCounter { set { _tabs.TabPages[1].Text = string.Format("Work order ({0})", value); } }
        public int InvoiceCounter { set { _tabs.TabPages[2].Text = string.Format("Invoice ({0})", value); } }
        public bool AllowEdit { set { _quotes.AllowEdit = _workOrders.AllowEdit = _invoices.AllowEdit = value; } }
        public bool AllowDelete { set { _quotes.AllowDelete = _workOrders.AllowDelete = _invoices.AllowDelete = value; } }

        private void AddTab(string text, QualetecGrid grid)
        {
            var page = new TabPage(text);
            grid.Dock = DockStyle.Fill;
            // The grid's sender and event arguments are dropped; only the second argument, t, goes
            // on to RaiseButtonClick.
            grid.ButtonClick += (s, t, e) => RaiseButtonClick(t);
            page.Controls.Add(grid);
            _tabs.TabPages.Add(page);
        }
    }
}
