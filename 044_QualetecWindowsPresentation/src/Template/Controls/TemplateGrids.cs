/*
 * The quote, work order and invoice template lists, each with a button that creates a document
 * from the selected template.
 */
using System;
using System.Windows.Forms;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Template;

namespace Qualetec.Windows.Presentation.Template.Controls
{
    /// <summary>
    /// Three template lists share a base that re-raises the result grid's selection changes and
    /// adds bottom-docked buttons. Each list wires its buttons to its own create events and returns
    /// the selected template through the grid's Selected item. Its Allow setters enable or disable
    /// those buttons.
    /// </summary>
    public class TemplateGrid<T> : GridControl<T>
    {
        public TemplateGrid()
        {
            // The event is re-raised with this control as sender rather than the inner grid.
            GridResult.SelectionChanged += (s, e) => { if (SelectionChanged != null) SelectionChanged(this, e); };
        }

        public event EventHandler SelectionChanged;

        protected Button CreateButton(string text, Func<EventHandler> handler)
        {
            var button = new Button { Text = text, Dock = DockStyle.Bottom };
            // handler runs at click time and returns the event's current delegate, so it reaches
            // subscribers attached after the button was built. Nothing happens while the event has
            // no subscribers.
            button.Click += (s, e) => { var h = handler(); if (h != null) h(this, e); };
            Controls.Add(button);
            return button;
        }
    }

    public class QuoteTemplateGrid : TemplateGrid<QuoteTemplate>, IQuoteTemplateGrid
    {
        private readonly Button _create;

        public QuoteTemplateGrid()
        {
            _create = CreateButton("Create &quote", () => CreateNewQuote);
        }

        public event EventHandler CreateNewQuote;

        public QuoteTemplate SelectedQuoteTemplate { get { return Selected; } }
        public bool AllowCreateNewQuote { set { _create.Enabled = value; } }
    }

    public class WorkOrderTemplateGrid : TemplateGrid<WorkOrderTemplate>, IWorkOrderTemplateGrid
    {
        private readonly Button _create;

        public WorkOrderTemplateGrid()
        {
            _create = CreateButton("Create &work order", () => CreateNewWorkOrder);
        }

        public event EventHandler CreateNewWorkOrder;

        public WorkOrderTemplate SelectedWorkOrderTemplate { get { return Selected; } }
        public bool AllowCreateNewWorkOrder { set { _create.Enabled = value; } }
    }

    public class InvoiceTemplateGrid : TemplateGrid<InvoiceTemplate>, IInvoiceTemplateGrid
    {
        private readonly Button _create, _createCash;

        public InvoiceTemplateGrid()
        {
            // Cash invoices have their own button and event; DisplayCreateNewCashInvoice can hide
            // this button without affecting the other one.
            _createCash = CreateButton("Create &cash invoice", () => CreateNewCashInvoice);
            _create = CreateButton("Create &invoice", () => CreateNewInvoice);
        }

        public event EventHandler CreateNewInvoice;
        public event EventHandler CreateNewCashInvoice;

        public InvoiceTemplate SelectedInvoiceTemplate { get { return Selected; } }
        /// <summary>
        /// One flag enables or disables both invoice buttons together; showing or hiding the cash
        /// button is set separately below.
        /// </summary>
        public bool AllowCreateNewInvoice { set { _create.Enabled = _createCash.Enabled = value; } }
        public bool DisplayCreateNewCashInvoice { set { _createCash.Visible = value; } }
    }
}
