/*
 * Provides the controls for choosing customers, suppliers and supplier invoices to export. Each
 * control puts a search bar above a tick grid. The customer control runs its own search against
 * the receivables service and fills the grid's binding list. The supplier and supplier invoice
 * controls hand themselves to a controller in Setup and expose their search bar and grid to it
 * through internal properties. The two builder classes create the supplier controls on request.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Plugins.Accounting.Contracts;
using Qualetec.Plugins.Accounting.Controllers;
using Qualetec.Windows;
using Qualetec.Windows.Controls;
using Qualetec.Windows.Plugins.Builder;
using Qualetec.Windows.Presentation.Common;

namespace Qualetec.Plugins.Accounting.Controls
{
    /// <summary>
    /// Lists the active customers whose name matches the search, to tick for export.
    /// </summary>
    public class ExportClientControl : QualetecControl, IExportControl
    {
        /// <summary>
        /// The search bar docks to the top and the grid fills the rest. Because the grid is added
        /// first and the bar last, the bar claims its strip before the grid takes the remaining
        /// space.
        /// </summary>
        private readonly FindClientControl _search = new FindClientControl { Dock = DockStyle.Top };
        private readonly ExportClientGrid _grid = new ExportClientGrid { Dock = DockStyle.Fill };
        /// <summary>
        /// The list bound to the grid; it stays null until Setup creates it.
        /// </summary>
        private AsyncBindingList<Customer> _customers;

        public ExportClientControl()
        {
            Controls.Add(_grid);
            Controls.Add(_search);
            Name = "ExportClientControl";
        }

        internal ExportClientGrid Grid { get { return _grid; } }

        /// <summary>
        /// The source is created before Search is hooked, so the handler never sees a null list.
        /// Clicks before Setup reach no handler and do nothing.
        /// </summary>
        public override void Setup()
        {
            _grid.Setup();
            _customers = _grid.CreateSource();
            _search.Search += SearchControl_Search;
            base.Setup();
        }

        private void SearchControl_Search(object sender, EventArgs e)
        {
            // The list is cleared before the call, so a failed search leaves the grid empty rather
            // than showing old rows.
            _customers.Clear();
            var response = Agent.AccountReceivableService.FindCustomer(new FindCustomerRequest { CustomerName = _search.CustomerName });
            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to load customers");
                return;
            }
            _customers.AddRange(response.Customers.ToList());
        }

        protected override void Dispose(bool disposing)
        {
            // The handler is removed on dispose so the search bar no longer holds this control.
            if (disposing) _search.Search -= SearchControl_Search;
            base.Dispose(disposing);
        }

        /// <summary>
        /// A search field with a Search button; a click is passed on as Search with this bar as the
        /// sender, and does nothing when no one listens.
        /// </summary>
        private class FindClientControl : FieldControl
        {
            private readonly TextBox _name;

            public FindClientControl()
            {
                _name = TextField("Customer");
                Field("", new Button { Text = "&Search" }).Click += (s, e) => { if (Search != null) Search(this, e); };
                Height = 70;
            }

            public event EventHandler Search;

            public string CustomerName { get { return _name.Text; } }
        }
    }

    /// <summary>
    /// Lists the suppliers found by its search (ExportSupplierController), to tick for export.
    /// </summary>
    public class ExportSupplierControl : QualetecControl, IExportControl
    {
        private readonly FindSupplierControl _search = new FindSupplierControl { Dock = DockStyle.Top };
        private readonly ExportSupplierGrid _grid = new ExportSupplierGrid { Dock = DockStyle.Fill };
        /// <summary>
        /// Kept in a field so the controller lives as long as the control; it is created only after
        /// the grid is set up.
        /// </summary>
        private ExportSupplierController _controller;

        public ExportSupplierControl()
        {
            Controls.Add(_grid);
            Controls.Add(_search);
            Name = "ExportSupplierControl";
        }

        /// <summary>
        /// Internal so the controller in the same assembly can reach the search bar and the grid.
        /// </summary>
        internal FindSupplierControl SearchControl { get { return _search; } }

        internal ExportSupplierGrid Grid { get { return _grid; } }

        public override void Setup()
        {
            _grid.Setup();
            _controller = new ExportSupplierController(this);
            base.Setup();
        }
    }

    /// <summary>
    /// Lists the supplier invoices not yet exported that its search finds
    /// (ExportSupplierInvoiceController), to tick for export.
    /// </summary>
    public class ExportSupplierInvoice : QualetecControl, IExportControl
    {
        private readonly FindSupplierInvoiceControl _search = new FindSupplierInvoiceControl { Dock = DockStyle.Top };
        private readonly ExportSupplierInvoiceGrid _grid = new ExportSupplierInvoiceGrid { Dock = DockStyle.Fill };
        /// <summary>
        /// Created in Setup with this control, the same way as the supplier control's controller.
        /// </summary>
        private ExportSupplierInvoiceController _controller;

        public ExportSupplierInvoice()
        {
            Controls.Add(_grid);
            Controls.Add(_search);
            Name = "ExportSupplierInvoice";
        }

        internal FindSupplierInvoiceControl SearchControl { get { return _search; } }

        internal ExportSupplierInvoiceGrid Grid { get { return _grid; } }

        public override void Setup()
        {
            _grid.Setup();
            _controller = new ExportSupplierInvoiceController(this);
            base.Setup();
        }
    }

    /// <summary>
    /// Each Create returns a new, unset-up control; Setup runs later, as it does for any other
    /// control.
    /// </summary>
    public class ExportSupplierControlCreator : ControlBuilder
    {
        public override Control Create()
        {
            return new ExportSupplierControl();
        }
    }

    public class ExportSupplierInvoiceControlCreator : ControlBuilder
    {
        public override Control Create()
        {
            return new ExportSupplierInvoice();
        }
    }
}
