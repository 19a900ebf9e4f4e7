/*
 * Drives an export screen that sends customers, suppliers, sales invoices or supplier invoices
 * from the service layer to the default accounting plugin. The view's SelectedExportOption is the
 * single switch: it decides which grid control is shown (created on first use and cached in
 * _controls), which ticked records ProcessDataTobeSaved collects into the matching field, and
 * which export routine Execute runs on that field. Export runs through frmExportImportAction, with
 * SaveCustomer, SaveSupplier, SaveInvoice and SaveSupplierInvoice supplied as callbacks, set
 * either on the plugin or on the form, that write synchronised records back through the Agent
 * services. Invoice exports first load the customers or suppliers the invoices reference so those
 * travel with them. Dispose unhooks the view events and disposes the cached controls.
 */
namespace Qualetec.Plugins.Accounting.Presenters
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using model = DorlaBex.Service.Common.DTO;
    using Qualetec.DorlaBex.Service.Common.Request;
    using Qualetec.DorlaBex.Service.Common.Response;
    using Qualetec.DorlaBex.Service.Contracts;
    using Qualetec.DorlaBex.Service.Common;
    using Qualetec.DorlaBex.Proxy;
    using Qualetec.Windows.Commands;
    using Qualetec.Windows.CommandInfos;
    using Qualetec.Windows.Controls;
    using Qualetec.Windows.Presenter;
    using Qualetec.Plugins.Accounting.Args;
    using Qualetec.Plugins.Accounting.Controls;
    using Qualetec.Plugins.Accounting.Forms;
    using Qualetec.Windows.Plugins.ControlProvider;
    using Qualetec.Windows.Plugins.Builder;

    using Qualetec.Windows;

    /// <summary>
    /// Represents export presenter.
    /// </summary>
    public class ExportPresenter : ModePresenter<IExportView>
    {
        #region Fields

        /// <summary>
        /// The command.
        /// </summary>
        private Command command;

        /// <summary>
        /// The command information.
        /// </summary>
        private ICommandInfo commandInfo;

        /// <summary>
        /// The controls currently displayed.
        /// </summary>
        private Dictionary<AccountingEnum.ExportOption, QualetecControl> _controls;

        /// <summary>
        /// The unsaved customers.
        /// </summary>
        private IEnumerable<model.Customer> _customers;

        /// <summary>
        /// The unsaved suppliers.
        /// </summary>
        private IEnumerable<model.Supplier> _suppliers;

        /// <summary>
        /// The unsaved invoices.
        /// </summary>
        private IEnumerable<model.Invoice> _invoices;

        /// <summary>
        /// The unsaved supplier invoices.
        /// </summary>
        private IEnumerable<model.SupplierInvoice> _supplierInvoices;

        /// <summary>
        /// The accounting plugin to export to.
        /// </summary>
        private IPluginAccounting _plugin;

        #endregion Fields

        /// <summary>
        /// Initializes a new instance of the <see cref="ExportPresenter" /> class.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="commandInfo">The command information.</param>
        public ExportPresenter(Command command, ICommandInfo commandInfo)
            : base(command.FormBuilder.Form as IExportView)
        {
            // The base constructor gets the command's form through an as-cast to IExportView, so a
            // form of another type gives the base a null view.
            this.command = command;
            this.commandInfo = commandInfo;
        }

        #region Methods

        /// <summary>
        /// Prepares the presenter.
        /// </summary>
        public override void PreparePresenter()
        {
            // The dictionary must exist before the handlers are hooked, because the
            // ExportOptionChanged handler reaches CreateExportControl, which reads _controls
            // straight away.
            _controls = new Dictionary<AccountingEnum.ExportOption, QualetecControl>();
            this.AddEventHandlers();
            base.PreparePresenter();
        }

        /// <summary>
        /// Initializes the data.
        /// </summary>
        protected override void InitializeData()
        {
            // If loading the plugin throws, a warning is shown and _plugin stays null;
            // initialisation still goes on and the option is still set.
            this.InitializePlugin();
            // Option value 1 is the starting choice; if the view raises ExportOptionChanged on
            // this assignment, the handler builds and shows that option's control, since only 0 is
            // ignored there.
            this.View.SelectedExportOption = 1;
            base.InitializeData();
        }

        /// <summary>
        /// Executes the required operation.
        /// </summary>
        /// <returns>Returns true if operation is successful.</returns>
        protected override bool Execute()
        {
            // The result of the export routine becomes the result of the whole operation.
            return this.ExpotToAccounting();
        }

        /// <summary>
        /// Processes the data to be saved.
        /// </summary>
        protected override void ProcessDataTobeSaved()
        {
            // Only the field for the current option is replaced; the other three keep whatever an
            // earlier pass put there, and a value outside the four cases leaves all of them
            // untouched. The export routines read these fields, so nothing is exported for an
            // option until this has run for it.
            switch ((AccountingEnum.ExportOption)this.View.SelectedExportOption)
            {
                case AccountingEnum.ExportOption.Client:
                    _customers = GetSelectedCustomers();
                    break;
                case AccountingEnum.ExportOption.Invoice:
                    _invoices = GetSelectedInvoices();
                    break;
                case AccountingEnum.ExportOption.Supplier:
                    _suppliers = GetSelectedSuppliers();
                    break;
                case AccountingEnum.ExportOption.SupplierInvoice:
                    _supplierInvoices = GetSelectedSupplierInvoices();
                    break;
            }
        }

        #region unsaved

        /// <summary>
        /// Initializes the accounting plugin.
        /// </summary>
        private void InitializePlugin()
        {
            try
            {
                // Any exception from the loader is caught here and surfaced as a warning rather
                // than stopping the screen.
                _plugin = AccountingLoader.GetDefaultAccounting();
            }
            catch (Exception ex)
            {
                // The exception's own message is the warning body, shown under the fixed caption
                // text.
                ApplicationManager.MessageShowWarning(ex.Message, "Accounting Preference has not been setup");
            }
        }

        /// <summary>
        /// Exports the selected option to accounting package.
        /// </summary>
        /// <returns>Returns true if successful.</returns>
        private bool ExpotToAccounting()
        {
            // Starts false so an option value outside the four cases is reported as a failure.
            var isSuccessful = false;

            switch ((AccountingEnum.ExportOption)this.View.SelectedExportOption)
            {
                case AccountingEnum.ExportOption.Client:
                    isSuccessful = ExportClientToAccounting();
                    break;
                case AccountingEnum.ExportOption.Invoice:
                    isSuccessful = ExportInvoiceToAccounting();
                    break;
                case AccountingEnum.ExportOption.Supplier:
                    isSuccessful = ExportSupplierToAccounting();
                    break;
                case AccountingEnum.ExportOption.SupplierInvoice:
                    isSuccessful = ExportSupplierInvoiceToAccounting();
                    break;
            }

            return isSuccessful;
        }

        /// <summary>
        /// Exports the customer to accounting package.
        /// </summary>
        /// <returns>Returns true if successful.</returns>
        private bool ExportClientToAccounting()
        {
            // Starts true, so a null or empty selection counts as success without any dialog being
            // shown.
            bool isSuccessful = true;

            try
            {
                if (_customers != null && _customers.Any())
                {
                    // The client path puts SaveCustomer on the plugin's SynchronizeAction instead
                    // of on the form; the form is only handed the plugin as Accounting, so the
                    // callback travels on the plugin object.
                    _plugin.SynchronizeAction = new Action<SynchronizationArgs>(this.SaveCustomer);
                    // ToArray snapshots the selection for the form; the as-cast gives the form a
                    // null Accounting if the plugin is not an AccountingBase, and the using block
                    // disposes the modal form once it closes.
                    using (var form = new frmExportImportAction { Accounting = _plugin as AccountingBase, Customers = _customers.ToArray(), ActionType = AccountingEnum.ActionType.Export, ExportOption = AccountingEnum.ExportOption.Client })
                    {
                        // Setup is called before ShowDialog so the form is prepared with the
                        // properties set above before it is displayed.
                        form.Setup();
                        form.ShowDialog();
                    }
                }
            }
            catch (Exception)
            {
                // Any exception raised while preparing or showing the dialog turns into false; the
                // exception object itself is dropped.
                isSuccessful = false;
            }

            return isSuccessful;
        }

        /// <summary>
        /// Exports the invoice to accounting package.
        /// </summary>
        /// <returns>Returns true if successful.</returns>
        private bool ExportInvoiceToAccounting()
        {
            bool isSuccessful = true;

            try
            {
                if (_invoices != null && _invoices.Any())
                {
                    // Customer ids come from each invoice's InvoiceTo, duplicates included: three
                    // invoices to customers A, A and B send the ids A, A, B. The result overwrites
                    // _customers, replacing any list gathered earlier for the client option.
                    _customers = GetCustomers(_invoices.Select(c => c.InvoiceTo));

                    // Runs before the form is built, so the customer objects handed to it already
                    // have CreditHold set to false.
                    UpdateOnHoldCustomers(_customers);
                    
                    // The form receives two callbacks: SaveCustomer for the customer records and
                    // SaveInvoice for the invoice records.
                    using (var form = new frmExportImportAction { Accounting = _plugin as AccountingBase, ActionType = AccountingEnum.ActionType.Export, ExportOption = AccountingEnum.ExportOption.Invoice, Invoices = _invoices.ToArray(), Customers = _customers.ToArray(), SynchronizeEntityAction = new Action<SynchronizationArgs>(this.SaveCustomer), SynchronizeTransactionAction = new Action<SynchronizationArgs>(this.SaveInvoice) })
                    {
                        form.Setup();
                        form.ShowDialog();
                    }
                }
            }
            catch (Exception)
            {
                isSuccessful = false;
            }

            return isSuccessful;
        }

        #region HoldCredit

        /// <summary>
        /// Updates the on hold customers.
        /// </summary>
        /// <param name="customers">The customers.</param>
        private void UpdateOnHoldCustomers(IEnumerable<model.Customer> customers)
        {
            // A null or empty sequence is skipped; for the rest, only a true CreditHold is
            // changed, to false, on the in-memory objects, and no service call is made here.
            if (customers != null && customers.Any())
            {
                foreach (var item in customers)
                {
                    if (item.CreditHold)
                    {
                        item.CreditHold = false;
                    }
                }
            }
        }

        #endregion HoldCredit

        /// <summary>
        /// Exports the supplier to accounting package.
        /// </summary>
        /// <param name="displayAction">Specifies whether to display the synchronize form.</param>
        /// <returns>Returns true if successful.</returns>
        private bool ExportSupplierToAccounting(bool displayAction = true)
        {
            // When displayAction is false, the suppliers go straight to the plugin's
            // ExportSupplier without a dialog, with SaveSupplier still set as the plugin's
            // SynchronizeAction; the default true takes the dialog route like the client export.
            bool isSuccessful = true;

            try
            {
                if (_suppliers != null && _suppliers.Any())
                {
                    _plugin.SynchronizeAction = new Action<SynchronizationArgs>(this.SaveSupplier);

                    if (displayAction)
                    {
                        using (var form = new frmExportImportAction { Accounting = _plugin as AccountingBase, Suppliers = _suppliers.ToArray(), ActionType = AccountingEnum.ActionType.Export, ExportOption = AccountingEnum.ExportOption.Supplier })
                        {
                            form.Setup();
                            form.ShowDialog();
                        }
                    }
                    else
                    {
                        _plugin.ExportSupplier(_suppliers.ToArray());
                    }
                }
            }
            catch (Exception)
            {
                isSuccessful = false;
            }

            return isSuccessful;
        }

        /// <summary>
        /// Exports the supplier invoice to accounting package.
        /// </summary>
        /// <returns>Returns true if successful.</returns>
        private bool ExportSupplierInvoiceToAccounting()
        {
            bool isSuccessful = true;

            try
            {
                if (_supplierInvoices != null && _supplierInvoices.Any())
                {
                    // The form is created before the supplier lookup, so if GetSuppliers throws,
                    // the using block still disposes it and the catch below returns false.
                    using (var form = new frmExportImportAction())
                    {
                        // Supplier ids come from each supplier invoice's SupplierId and overwrite
                        // _suppliers, replacing any list gathered earlier for the supplier option.
                        _suppliers = GetSuppliers(_supplierInvoices.Select(s => s.SupplierId));

                        form.Accounting = _plugin as AccountingBase;
                        form.ActionType = AccountingEnum.ActionType.Export;
                        form.ExportOption = AccountingEnum.ExportOption.SupplierInvoice;
                        form.SupplierInvoices = _supplierInvoices.ToArray();
                        form.Suppliers = _suppliers.ToArray();
                        // SaveSupplier handles the supplier records and SaveSupplierInvoice the
                        // supplier invoice records during synchronisation.
                        form.SynchronizeEntityAction = new Action<SynchronizationArgs>(this.SaveSupplier);
                        form.SynchronizeTransactionAction = new Action<SynchronizationArgs>(this.SaveSupplierInvoice);
                        form.Setup();
                        form.ShowDialog();
                    }
                }
            }
            catch (Exception)
            {
                isSuccessful = false;
            }

            return isSuccessful;
        }

        /// <summary>
        /// Gets the selected customers.
        /// </summary>
        /// <returns>Returns list of selected customers.</returns>
        private IEnumerable<model.Customer> GetSelectedCustomers()
        {
            // Relies on the container's first control being the client control;
            // CreateExportControl keeps this true by clearing the container before adding the
            // control for the selected option.
            return (this.View.Container.Controls[0] as ExportClientControl).Grid.TickedCustomers;
        }

        /// <summary>
        /// Gets the selected invoices.
        /// </summary>
        /// <returns>Returns list of selected invoices.</returns>
        private IEnumerable<model.Invoice> GetSelectedInvoices()
        {
            // Only the ids of ticked rows are taken, and the full invoices are fetched again from
            // the service below. The Select is deferred, so the ticked list is enumerated once by
            // Any and again by ToArray.
            var invoiceIds = (this.View.Container.Controls[0] as ExportInvoiceControl).Grid.TickedInvoices.Select(i => i.Id);

            if (invoiceIds.Any())
            {
                // One request carries all ticked ids.
                var response = Agent.AccountReceivableService.FindInvoice(new FindInvoiceRequest() { InvoiceIds = invoiceIds.ToArray() });

                if (response.Success)
                {
                    return response.Invoices;
                }
            }

            // No ticked rows or a failed response both end here, so ExportInvoiceToAccounting
            // later sees an empty set and returns true without opening a dialog.
            return new List<model.Invoice>();
        }

        /// <summary>
        /// Gets the selected suppliers.
        /// </summary>
        /// <returns>Returns list of selected suppliers.</returns>
        private IEnumerable<model.Supplier> GetSelectedSuppliers()
        {
            return (this.View.Container.Controls[0] as ExportSupplierControl).Grid.TickedSuppliers;
        }

        /// <summary>
        /// Gets the selected supplier invoices.
        /// </summary>
        /// <returns>Returns list of selected supplier invoices.</returns>
        private IEnumerable<model.SupplierInvoice> GetSelectedSupplierInvoices()
        {
            // Same pattern as the sales invoices: ticked ids are collected, then the full supplier
            // invoices are fetched from the payable service.
            var supplierInvoiceIds = (this.View.Container.Controls[0] as ExportSupplierInvoice).Grid.TickedSupplierInvoices.Select(i => i.Id);

            if (supplierInvoiceIds.Any())
            {
                // One request carries all ticked supplier invoice ids.
                var resp = Agent.AccountPayableService.FindSupplierInvoice(new FindSupplierInvoiceRequest() { SupplierInvoiceIds = supplierInvoiceIds.ToArray() });

                if (resp.Success)
                {
                    return resp.SupplierInvoices;
                }
            }

            // No ticked rows or a failed response give an empty list, so the supplier invoice
            // export later does nothing and returns true.
            return new List<model.SupplierInvoice>();
        }

        #region Events Handlers

        /// <summary>
        /// Adds the event handlers.
        /// </summary>
        private void AddEventHandlers()
        {
            // Option changes swap the displayed grid; refresh requests re-enable committing and
            // clear the ticks.
            this.View.ExportOptionChanged += this.View_ExportOptionChanged;
            this.View.RefreshRequired += this.View_RefreshRequired;
        }

        /// <summary>
        /// Removes the event handlers.
        /// </summary>
        private void RemoveEventHandlers()
        {
            // Detaches exactly the two handlers attached in AddEventHandlers; called from Dispose.
            this.View.ExportOptionChanged -= this.View_ExportOptionChanged;
            this.View.RefreshRequired -= this.View_RefreshRequired;
        }

        /// <summary>
        /// Handles the ExportOptionChanged event of the View control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void View_ExportOptionChanged(object sender, EventArgs e)
        {
            var selectedOption = this.View.SelectedExportOption;

            // A value of 0 is ignored, leaving the current control in the container as it is.
            if (selectedOption == 0)
            {
                return;
            }

            // Any other value is cast to the enum and handed on; values outside the four known
            // options end with an empty container, as GetControl returns null for them.
            CreateExportControl((AccountingEnum.ExportOption)selectedOption);
        }

        /// <summary>
        /// Handles the RefreshRequired event of the View control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void View_RefreshRequired(object sender, EventArgs e)
        {
            // Committing is allowed again before the current grid's ticks are cleared.
            this.View.AllowCommit = true;

            RefreshGrid();
        }

        #endregion Events Handlers

        #region Refresh

        /// <summary>
        /// Refreshes the grid.
        /// </summary>
        private void RefreshGrid()
        {
            // Dispatches on the same option value as the save and export paths; an unknown value
            // does nothing.
            var option = (AccountingEnum.ExportOption)this.View.SelectedExportOption;
            switch (option)
            {
                case AccountingEnum.ExportOption.Client:
                    this.RefreshClient();
                    break;
                case AccountingEnum.ExportOption.Invoice:
                    this.RefreshInvoice();
                    break;
                case AccountingEnum.ExportOption.Supplier:
                    this.RefreshSupplier();
                    break;
                case AccountingEnum.ExportOption.SupplierInvoice:
                    this.RefreshSupplierInvoice();
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// Refreshes the supplier invoice grid.
        /// </summary>
        private void RefreshSupplierInvoice()
        {
            (this.View.Container.Controls[0] as ExportSupplierInvoice).Grid.UntickSupplierInvoices();
        }

        /// <summary>
        /// Refreshes the invoice grid.
        /// </summary>
        private void RefreshInvoice()
        {
            (this.View.Container.Controls[0] as ExportInvoiceControl).Grid.UntickInvoices();
        }

        /// <summary>
        /// Refreshes the client grid.
        /// </summary>
        private void RefreshClient()
        {
            (this.View.Container.Controls[0] as ExportClientControl).Grid.UntickCustomers();
        }

        /// <summary>
        /// Refreshes the supplier grid.
        /// </summary>
        private void RefreshSupplier()
        {
            (this.View.Container.Controls[0] as ExportSupplierControl).Grid.UntickSuppliers();
        }
        #endregion Refresh

        #region Controls

        /// <summary>
        /// Creates the export control.
        /// </summary>
        private void CreateExportControl(AccountingEnum.ExportOption option)
        {
            // Each option's control is built once and reused, so a grid keeps its state, such as
            // ticks, when the user switches away and back.
            QualetecControl section = null;

            if (_controls.ContainsKey(option))
            {
                section = _controls[option];
            }
            else
            {
                section = GetControl(option);

                // A null control, from an option outside the four, is neither cached nor set up;
                // the container is still cleared below and stays empty.
                if (section != null)
                {
                    _controls.Add(option, section);
                    // Setup runs only when a control is first created, never for a cached one.
                    section.Setup();
                }
            }

            // Clearing the container detaches the previous control without disposing it; it stays
            // in _controls for reuse and is disposed in Dispose.
            this.View.Container.Controls.Clear();

            // After the Clear, the added control becomes Controls[0], which the GetSelected and
            // Refresh methods read.
            this.AddControl(section);
        }

        /// <summary>
        /// Adds the control.
        /// </summary>
        /// <param name="control">The control.</param>
        private void AddControl(Control control)
        {
            if (control != null)
            {
                // Setting Parent adds the control to the container's Controls collection; a null
                // control is skipped, leaving the container empty.
                control.Parent = this.View.Container;
            }
        }

        /// <summary>
        /// Gets the control.
        /// </summary>
        /// <param name="option">The option.</param>
        /// <returns>Returns instance of the export control.</returns>
        private QualetecControl GetControl(AccountingEnum.ExportOption option)
        {
            QualetecControl control = null;

            // Each option maps to its own creator; a value outside these cases returns null.
            switch (option)
            {
                case AccountingEnum.ExportOption.Client:
                    control = this.CreateControl(new ExportClientControlCreator());
                    break;
                case AccountingEnum.ExportOption.Invoice:
                    control = this.CreateControl(new ExportInvoiceControlCreator());
                    break;
                case AccountingEnum.ExportOption.Supplier:
                    control = this.CreateControl(new ExportSupplierControlCreator());
                    break;
                case AccountingEnum.ExportOption.SupplierInvoice:
                    control = this.CreateControl(new ExportSupplierInvoiceControlCreator());
                    break;
            }

            return control;
        }

        /// <summary>
        /// Creates the control.
        /// </summary>
        /// <param name="builder">The control builder.</param>
        /// <returns>Returns instance of the created control.</returns>
        private QualetecControl CreateControl(ControlBuilder builder)
        {
            // The creator's result is cast with as, and Dock is set to Fill so the control fills
            // the container.
            var control = builder.Create() as QualetecControl;
            control.Dock = DockStyle.Fill;
            return control;
        }

        #endregion Controls

        #region Add/Save

        /// <summary>
        /// Gets the customers.
        /// </summary>
        /// <param name="customerIds">The customer ids.</param>
        /// <returns>Returns list of customers.</returns>
        private IEnumerable<model.Customer> GetCustomers(IEnumerable<Guid> customerIds)
        {
            // All ids go in one request; a failed response gives an empty list, and the invoice
            // export still opens its dialog with no customers.
            var resp = Agent.AccountReceivableService.FindCustomer(new FindCustomerRequest()
            {
                CustomerIds = customerIds.ToArray()
            });

            if (resp.Success)
            {
                return resp.Customers;
            }

            return new List<model.Customer>();
        }

        /// <summary>
        /// Gets the suppliers.
        /// </summary>
        /// <param name="supplierIds">The supplier ids.</param>
        /// <returns>Returns list of suppliers.</returns>
        private IEnumerable<model.Supplier> GetSuppliers(IEnumerable<Guid> supplierIds)
        {
            // All ids go in one request; a failed response gives an empty list, and the supplier
            // invoice export still opens its dialog with no suppliers.
            var resp = Agent.AccountPayableService.FindSupplier(new FindSupplierRequest()
            {
                SupplierIds = supplierIds.ToArray()
            });

            if (resp.Success)
            {
                return resp.Suppliers;
            }

            return new List<model.Supplier>();
        }

        /// <summary>
        /// Saves the customer.
        /// </summary>
        /// <param name="args">The args.</param>
        private void SaveCustomer(SynchronizationArgs args)
        {
            // Looks for an existing customer, inactive ones included, by code when the code is not
            // blank, then by name, then by accounting reference, stopping at the first lookup that
            // succeeds with at least one result and taking its first record. For example, a record
            // with a blank code whose name matches an inactive customer is found by the second
            // lookup and updated.
            bool exists = false;
            var source = args.Record as model.Customer;
            model.Customer customer = null;

            if (!string.IsNullOrWhiteSpace(source.CustomerCode))
            {
                var resp = Agent.AccountReceivableService.FindCustomer(new FindCustomerRequest()
                {
                    CustomerCode = source.CustomerCode,
                    IncludeInActive = true
                });

                // A match needs both a successful response and a non-empty list; otherwise the
                // next criterion is tried.
                if (resp.Success && resp.Customers.Any())
                {
                    customer = resp.Customers.FirstOrDefault();
                    exists = true;
                }
            }

            if (!exists)
            {
                var resp = Agent.AccountReceivableService.FindCustomer(new FindCustomerRequest()
                {
                    CustomerName = source.CustomerName,
                    IncludeInActive = true
                });

                if (resp.Success && resp.Customers.Any())
                {
                    customer = resp.Customers.FirstOrDefault();
                    exists = true;
                }
            }

            if (!exists)
            {
                var resp = Agent.AccountReceivableService.FindCustomer(new FindCustomerRequest()
                {
                    AccountReference = source.AccountingReference,
                    IncludeInActive = true
                });

                if (resp.Success && resp.Customers.Any())
                {
                    customer = resp.Customers.FirstOrDefault();
                    exists = true;
                }
            }

            // With no match on any criterion, the incoming record is added as a new customer;
            // otherwise the found customer is updated from it.
            if (!exists)
            {
                this.AddCustomer(source);
            }
            else
            {
                this.UpdateCustomer(customer, source);
            }

            // The outcome is reported back through args as Modified for an update and Added for a
            // new record.
            args.State = exists ? System.Data.DataRowState.Modified : System.Data.DataRowState.Added;
        }

        /// <summary>
        /// Saves the supplier.
        /// </summary>
        /// <param name="args">The args.</param>
        private void SaveSupplier(SynchronizationArgs args)
        {
            // Same lookup cascade as SaveCustomer for suppliers: code when not blank, then an
            // exact match of CompanyName, then accounting reference, inactive suppliers included;
            // the result decides between adding and updating.
            bool exists = false;
            var source = args.Record as model.Supplier;
            model.Supplier supplier = null;

            if (!string.IsNullOrWhiteSpace(source.SupplierCode))
            {
                var resp = Agent.AccountPayableService.FindSupplier(new FindSupplierRequest()
                {
                    SupplierCode = source.SupplierCode,
                    IncludeInActive = true
                });

                // A match needs a successful response and at least one supplier; the first one is
                // kept.
                if (resp.Success && resp.Suppliers.Any())
                {
                    supplier = resp.Suppliers.FirstOrDefault();
                    exists = true;
                }
            }

            if (!exists)
            {
                var resp = Agent.AccountPayableService.FindSupplier(new FindSupplierRequest()
                {
                    ExactSupplierName = source.CompanyName,
                    IncludeInActive = true
                });

                if (resp.Success && resp.Suppliers.Any())
                {
                    supplier = resp.Suppliers.FirstOrDefault();
                    exists = true;
                }
            }

            if (!exists)
            {
                var resp = Agent.AccountPayableService.FindSupplier(new FindSupplierRequest()
                {
                    AccountReference = source.AccountingReference,
                    IncludeInActive = true
                });

                if (resp.Success && resp.Suppliers.Any())
                {
                    supplier = resp.Suppliers.FirstOrDefault();
                    exists = true;
                }
            }

            // With no match on any criterion the supplier is added, otherwise it goes to the
            // update path.
            if (!exists)
            {
                this.AddSupplier(source);
            }
            else
            {
                this.UpdateSupplier(source);
            }

            // Reported back through args as Modified or Added, the same way as for customers.
            args.State = exists ? System.Data.DataRowState.Modified : System.Data.DataRowState.Added;
        }

        /// <summary>
        /// Adds the customer.
        /// </summary>
        /// <param name="customer">The customer.</param>
        private void AddCustomer(model.Customer customer)
        {
            var service = Agent.AccountReceivableService;
            // The single customer is wrapped in a one-element array to fit the request.
            service.AddCustomer(new AddCustomerRequest()
            {
                Customers = new model.Customer[] { customer }
            });
        }

        /// <summary>
        /// Updates the customer.
        /// </summary>
        /// <param name="customer">The customer.</param>
        /// <param name="source">The source.</param>
        private void UpdateCustomer(model.Customer customer, model.Customer source)
        {
            // Helper.Convert is given the incoming record and the found customer, and the found
            // customer is the object sent to the update below.
            Helper.Convert<model.Customer, model.Customer>(source, customer);

            var service = Agent.AccountReceivableService;
            service.UpdateCustomer(new UpdateCustomerRequest()
            {
                Customers = new model.Customer[] { customer }
            });
        }

        /// <summary>
        /// Adds a supplier.
        /// </summary>
        /// <param name="supplier">The supplier.</param>
        private void AddSupplier(model.Supplier supplier)
        {
            var service = Agent.AccountPayableService;
            // The single supplier is wrapped in a one-element array to fit the request.
            service.AddSupplier(new AddSupplierRequest()
            {
                Suppliers = new model.Supplier[] { supplier }
            });
        }

        /// <summary>
        /// Updates a supplier.
        /// </summary>
        /// <param name="supplier">The supplier.</param>
        private void UpdateSupplier(model.Supplier supplier)
        {
            var service = Agent.AccountPayableService;
            // The supplier passed in is wrapped in a one-element array and sent as an update.
            service.UpdateSupplier(new UpdateSupplierRequest()
            {
                Suppliers = new model.Supplier[] { supplier }
            });
        }

        /// <summary>
        /// Saves the invoice.
        /// </summary>
        /// <param name="args">The args.</param>
        private void SaveInvoice(SynchronizationArgs args)
        {
            // Invoices have only an update path here: the record handed over in args is sent back
            // to the receivable service.
            var invoice = args.Record as model.Invoice;

            Agent.AccountReceivableService.UpdateInvoice(new UpdateInvoiceRequest() { Invoice = invoice });
        }

        /// <summary>
        /// Saves the supplier invoice.
        /// </summary>
        /// <param name="args">The args.</param>
        private void SaveSupplierInvoice(SynchronizationArgs args)
        {
            // The record handed over in args is sent back to the payable service as an update.
            var supplierInvoice = args.Record as model.SupplierInvoice;

            Agent.AccountPayableService.UpdateSupplierInvoice(new UpdateSupplierInvoiceRequest() { SupplierInvoice = supplierInvoice });
        }

        #endregion Add/Save
        #endregion unsaved
        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Handlers are detached first so no view event can reach the presenter while its
                // fields are being cleared.
                this.RemoveEventHandlers();

                this._customers = null;
                this._suppliers = null;
                this._invoices = null;
                this._supplierInvoices = null;

                // Each cached control that is not already disposed is disposed here, since
                // clearing the container never disposed them.
                if (this._controls != null && this._controls.Any())
                {
                    foreach (var item in this._controls)
                    {
                        if (!item.Value.IsDisposed)
                        {
                            item.Value.Dispose();
                        }
                    }
                }

                this._controls = null;
                this._plugin = null;
            }

            // The base presenter releases its own resources in both the disposing and
            // non-disposing cases.
            base.Dispose(disposing);
        }

        #endregion Methods
    }
}
