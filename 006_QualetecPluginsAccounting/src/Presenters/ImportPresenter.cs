/*
 * Runs the import screen for an accounting package. InitializeData loads the default accounting
 * plugin, and Execute points the plugin's SynchronizeAction at SaveCustomer or SaveSupplier before
 * showing the import dialog. Each record handed to that callback is looked up locally, including
 * inactive records. It is added when nothing matches; otherwise it is copied onto the match and
 * updated, and the outcome is written back into the SynchronizationArgs.
 */
namespace Qualetec.Plugins.Accounting.Presenters
{
    using System;
    using System.Linq;
    using model = DorlaBex.Service.Common.DTO;
    using Qualetec.DorlaBex.Service.Common;
    using Qualetec.DorlaBex.Service.Common.Request;
    using Qualetec.DorlaBex.Service.Common.Response;
    using Qualetec.DorlaBex.Proxy;
    using Qualetec.Windows;
    using Qualetec.Windows.Commands;
    using Qualetec.Windows.CommandInfos;
    using Qualetec.Windows.Presenter;
    using Qualetec.Plugins.Accounting.Args;
    using Qualetec.Plugins.Accounting.Forms;

    /// <summary>
    /// Takes the customers or suppliers the accounting package holds: each record it hands back is
    /// matched by code, then name, then accounting reference, and added or updated.
    /// </summary>
    public class ImportPresenter : ModePresenter<IImportView>
    {
        private Command command;

        private ICommandInfo commandInfo;

        private IPluginAccounting _plugin;

        /// <summary>
        /// The view is the command's form cast with as, so it is null when that form is not an
        /// IImportView.
        /// </summary>
        public ImportPresenter(Command command, ICommandInfo commandInfo)
            : base(command.FormBuilder.Form as IImportView)
        {
            this.command = command;
            this.commandInfo = commandInfo;
        }

        /// <summary>
        /// The option handler is attached before the base preparation runs and removed again in
        /// Dispose.
        /// </summary>
        public override void PreparePresenter()
        {
            this.View.ImportOptionChanged += this.View_ImportOptionChanged;
            base.PreparePresenter();
        }

        /// <summary>
        /// If no default accounting package loads, the user gets a warning and _plugin stays null,
        /// which makes Execute return false.
        /// </summary>
        protected override void InitializeData()
        {
            try
            {
                _plugin = AccountingLoader.GetDefaultAccounting();
            }
            catch (Exception ex)
            {
                ApplicationManager.MessageShowWarning(ex.Message, "Accounting Preference has not been setup");
            }
            base.InitializeData();
        }

        protected override bool Execute()
        {
            var option = (AccountingEnum.ImportOption)this.View.SelectedImportOption;
            // Nothing runs without a plugin or while the selected option has the value 0.
            if (_plugin == null || option == 0)
            {
                return false;
            }

            // Client saves customers; any other non-zero option saves suppliers.
            _plugin.SynchronizeAction = option == AccountingEnum.ImportOption.Client
                                            ? new Action<SynchronizationArgs>(this.SaveCustomer)
                                            : this.SaveSupplier;
            // The plugin is cast to AccountingBase with as, so the dialog gets null if it is not
            // one; the using block disposes the dialog after ShowDialog returns.
            using (var form = new frmExportImportAction { Accounting = _plugin as AccountingBase, ActionType = AccountingEnum.ActionType.Import, ImportOption = option })
            {
                form.Setup();
                form.ShowDialog();
            }

            return true;
        }

        /// <summary>
        /// Any change of option, whatever it is, enables committing.
        /// </summary>
        private void View_ImportOptionChanged(object sender, EventArgs e)
        {
            this.View.AllowCommit = true;
        }

        /// <summary>
        /// Runs the lookup only for a non-blank value and returns its first hit or null; with an
        /// empty code and the name Acme, the code lookup is skipped and the name lookup runs.
        /// </summary>
        private static T FindFirst<T>(string value, Func<T[]> find) where T : class
        {
            return string.IsNullOrWhiteSpace(value) ? null : find().FirstOrDefault();
        }

        private void SaveCustomer(SynchronizationArgs args)
        {
            var source = args.Record as model.Customer;
            var service = Agent.AccountReceivableService;
            // Every lookup includes inactive customers, and a failed response counts as no match
            // rather than an error.
            Func<FindCustomerRequest, model.Customer[]> find = r => { r.IncludeInActive = true; var resp = service.FindCustomer(r); return resp.Success ? resp.Customers : new model.Customer[0]; };

            // Matching order is code, then name, then accounting reference; the first lookup that
            // finds anything wins.
            var customer = FindFirst(source.CustomerCode, () => find(new FindCustomerRequest { CustomerCode = source.CustomerCode }))
                           ?? FindFirst(source.CustomerName, () => find(new FindCustomerRequest { CustomerName = source.CustomerName }))
                           ?? FindFirst(source.AccountingReference, () => find(new FindCustomerRequest { AccountReference = source.AccountingReference }));

            ResponseBase response;
            if (customer == null)
            {
                response = service.AddCustomer(new AddCustomerRequest { Customers = new[] { source } });
            }
            else
            {
                // The found record's Id goes onto the source before Helper.Convert runs, and the
                // found record, not the source, is sent to UpdateCustomer.
                source.Id = customer.Id;
                Helper.Convert<model.Customer, model.Customer>(source, customer);
                response = service.UpdateCustomer(new UpdateCustomerRequest { Customers = new[] { customer } });
            }

            args.Success = response.Success;
            args.Message = response.Message;
            // State is Modified when a match existed and Added otherwise, whether or not the
            // service call succeeded.
            args.State = customer != null ? System.Data.DataRowState.Modified : System.Data.DataRowState.Added;
        }

        private void SaveSupplier(SynchronizationArgs args)
        {
            var source = args.Record as model.Supplier;
            var service = Agent.AccountPayableService;
            Func<FindSupplierRequest, model.Supplier[]> find = r => { r.IncludeInActive = true; var resp = service.FindSupplier(r); return resp.Success ? resp.Suppliers : new model.Supplier[0]; };

            // Suppliers match by code, then exact company name, then accounting reference.
            var supplier = FindFirst(source.SupplierCode, () => find(new FindSupplierRequest { SupplierCode = source.SupplierCode }))
                           ?? FindFirst(source.CompanyName, () => find(new FindSupplierRequest { ExactSupplierName = source.CompanyName }))
                           ?? FindFirst(source.AccountingReference, () => find(new FindSupplierRequest { AccountReference = source.AccountingReference }));

            ResponseBase response;
            if (supplier == null)
            {
                response = service.AddSupplier(new AddSupplierRequest { Suppliers = new[] { source } });
            }
            else
            {
                source.Id = supplier.Id;
                Helper.Convert<model.Supplier, model.Supplier>(source, supplier);
                response = service.UpdateSupplier(new UpdateSupplierRequest { Suppliers = new[] { supplier } });
            }

            args.Success = response.Success;
            args.Message = response.Message;
            args.State = supplier != null ? System.Data.DataRowState.Modified : System.Data.DataRowState.Added;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.View.ImportOptionChanged -= this.View_ImportOptionChanged;
                this._plugin = null;
            }

            base.Dispose(disposing);
        }
    }
}
