/*
 * Runs one export or import job and shows its progress. The caller sets Accounting, the record
 * arrays and the action and option values, then calls Setup, which creates the grid's record list
 * and subscribes to Accounting's events. Showing the form starts the job on a new thread.
 * Accounting's start, progress, finish, stop and per-record events update the title, progress bar,
 * counter label, grid and button through InvokeIfRequired. On finish, exported invoices or
 * supplier invoices are published as inserted records, and the Cancel button becomes a Finish
 * button that closes with OK.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Observer;
using Qualetec.Plugins.Accounting.Args;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.Windows;
using Qualetec.Windows.Controls;
using Qualetec.Windows.Controls.Button;

namespace Qualetec.Plugins.Accounting.Forms
{
    public partial class frmExportImportAction : Form
    {
        /// <summary>
        /// Grid data source created in Setup; every processed record is appended here. Set to null
        /// when the handlers are removed.
        /// </summary>
        private AsyncBindingList<ExportImportAction> _actionRecords;
        /// <summary>
        /// Handed to Accounting.SynchronizeAction for the customer or supplier step of a two-step
        /// invoice export.
        /// </summary>
        private Action<SynchronizationArgs> _syncEntityAction;
        /// <summary>
        /// Handed to Accounting.SynchronizeAction for the invoice step of a two-step invoice
        /// export.
        /// </summary>
        private Action<SynchronizationArgs> _syncTransactionAction;

        public frmExportImportAction()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Must run before the form is shown, with Accounting already set. Subscribing to a null
        /// Accounting's events throws NullReferenceException, and without the Shown handler the job
        /// never starts.
        /// </summary>
        public void Setup()
        {
            actionGrid1.Setup();

            _actionRecords = actionGrid1.CreateSource();

            AddEventHandlers();
        }

        private void AddEventHandlers()
        {
            // The job is started from Shown, so it begins only once the window is on screen.
            Shown += frmExportImportAction_Shown;
            Accounting.ExportImportStart += Accounting_ExportStart;
            Accounting.ExportImportProgress += Accounting_ExportProgress;
            Accounting.ExportImportFinish += Accounting_ExportFinish;
            Accounting.Stoping += Accounting_Stoping;
            Accounting.ProcessAction += Accounting_ProcessAction;

            btnCancel.ButtonClick += btnCancel_ButtonClick;

        }

        /// <summary>
        /// Called from Dispose. Detaching from Accounting stops it from holding delegates that
        /// reference this form and from calling into a disposed window.
        /// </summary>
        private void RemoveEventHandlers()
        {
            Shown -= frmExportImportAction_Shown;
            Accounting.ExportImportStart -= Accounting_ExportStart;
            Accounting.ExportImportProgress -= Accounting_ExportProgress;
            Accounting.ExportImportFinish -= Accounting_ExportFinish;
            Accounting.Stoping -= Accounting_Stoping;
            Accounting.ProcessAction -= Accounting_ProcessAction;

            btnCancel.ButtonClick -= btnCancel_ButtonClick;
            _actionRecords = null;
        }

        #region Export/Import

        /// <summary>
        /// Source of every event this form listens to; it must be set before Setup.
        /// </summary>
        public AccountingBase Accounting { get; set; }

        /// <summary>
        /// Inputs for the export steps. The worker lambdas read these properties when they run, not
        /// when the thread is created.
        /// </summary>
        public Customer[] Customers { get; set; }
        public Supplier[] Suppliers { get; set; }
        public Invoice[] Invoices { get; set; }
        public SupplierInvoice[] SupplierInvoices { get; set; }
        /// <summary>
        /// Chooses export or import in the Shown handler, where ExportOption or ImportOption then
        /// picks the job. These values also build the window titles.
        /// </summary>
        public AccountingEnum.ActionType ActionType { get; set; }
        public AccountingEnum.ExportOption ExportOption { get; set; }
        public AccountingEnum.ImportOption ImportOption { get; set; }

        public Action<SynchronizationArgs> SynchronizeEntityAction
        {
            get { return _syncEntityAction; }
            set { _syncEntityAction = value; }
        }

        public Action<SynchronizationArgs> SynchronizeTransactionAction
        {
            get { return _syncTransactionAction; }
            set { _syncTransactionAction = value; }
        }

        /// <summary>
        /// A value other than Export or Import starts nothing, leaving the form showing its Cancel
        /// button with no job running.
        /// </summary>
        private void frmExportImportAction_Shown(object sender, EventArgs e)
        {
            switch (ActionType)
            {
                case AccountingEnum.ActionType.Export:
                    ExportRecords();
                    break;
                case AccountingEnum.ActionType.Import:
                    ImportRecords();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// When the job ends, the same button becomes an OK Finish button. Stop is called only
        /// while the button is still of type Cancel, so a click after finishing acts only through
        /// its DialogResult.
        /// </summary>
        private void btnCancel_ButtonClick(object sender, ButtonType buttonType, EventArgs e)
        {
            if (buttonType == ButtonType.Cancel)
            {
                Accounting.Stop();
            }
        }

        private void ImportRecords()
        {
            switch (ImportOption)
            {
                case AccountingEnum.ImportOption.Client:
                    ImportClient();
                    break;
                case AccountingEnum.ImportOption.Supplier:
                    ImportSupplier();
                    break;
                default:
                    break;
            }
        }

        #region Export

        private void ExportRecords()
        {
            switch (ExportOption)
            {
                case AccountingEnum.ExportOption.Client:
                    ExportClient();
                    break;
                case AccountingEnum.ExportOption.Supplier:
                    ExportSupplier();
                    break;
                case AccountingEnum.ExportOption.Invoice:
                    ExportInvoice();
                    break;
                case AccountingEnum.ExportOption.SupplierInvoice:
                    ExportSupplierInvoice();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Each job gets its own thread, so the UI thread stays free to repaint and take the Cancel
        /// click. The thread object is not kept or joined.
        /// </summary>
        private void ExportClient()
        {
            var exportClientThread = new Thread(() => Accounting.ExportClient(Customers));

            exportClientThread.Start();
        }

        private void ExportSupplier()
        {
            var exportSupplierThread = new Thread(() => Accounting.ExportSupplier(Suppliers));

            exportSupplierThread.Start();
        }

        /// <summary>
        /// Customers are exported before invoices on the same thread, so the invoice step starts
        /// only after the customer step returns. ExportOption is switched before each step so a
        /// start or finish event names the current step. A finish handled while it is Client
        /// publishes nothing; once it is back at Invoice, Invoices are announced.
        /// </summary>
        private void ExportInvoice()
        {
            var exportInvoiceThread = new Thread(() =>
            {
                ExportOption = AccountingEnum.ExportOption.Client;
                Accounting.SynchronizeAction = SynchronizeEntityAction;
                Accounting.ExportClient(Customers);

                ExportOption = AccountingEnum.ExportOption.Invoice;
                Accounting.SynchronizeAction = SynchronizeTransactionAction;
                Accounting.ExportInvoice(Invoices);
            }
               );

            exportInvoiceThread.Start();
        }

        /// <summary>
        /// The same two-step order applies to purchases: Suppliers with the entity sync action,
        /// then SupplierInvoices with the transaction sync action. ExportOption ends at
        /// SupplierInvoice, the value NotifyExportImportFinish needs in order to publish them.
        /// </summary>
        private void ExportSupplierInvoice()
        {
            var exportInvoiceThread = new Thread(() =>
            {
                ExportOption = AccountingEnum.ExportOption.Supplier;
                Accounting.SynchronizeAction = SynchronizeEntityAction;
                Accounting.ExportSupplier(Suppliers);

                ExportOption = AccountingEnum.ExportOption.SupplierInvoice;
                Accounting.SynchronizeAction = SynchronizeTransactionAction;
                Accounting.ExportSupplierInvoice(SupplierInvoices);
            }
               );

            exportInvoiceThread.Start();
        }

        #endregion

        /// <summary>
        /// Imports receive no records from this form; the call takes no arguments.
        /// </summary>
        private void ImportClient()
        {
            var importClientThread = new Thread(() => Accounting.ImportClient());

            importClientThread.Start();
        }

        private void ImportSupplier()
        {
            var importSupplierThread = new Thread(() => Accounting.ImportSupplier());

            importSupplierThread.Start();
        }

        /// <summary>
        /// Resets the dialog for a run: the title comes from the current option, the button reverts
        /// to Cancel, and the progress range becomes 0..TotalItem. For example, ExportOption
        /// Supplier gives "Exporting Supplier - Please wait...". If TotalItem is 0, the range is
        /// 0..0.
        /// </summary>
        private void Accounting_ExportStart(ProgressEventArgs args)
        {
            this.InvokeIfRequired(action =>
                                      {
                                          Text = ActionType == AccountingEnum.ActionType.Export
                                                     ? string.Format("Exporting {0} - Please wait...", Enum.GetName(typeof(AccountingEnum.ExportOption), ExportOption))
                                                     : string.Format("Importing {0} - Please wait...", Enum.GetName(typeof(AccountingEnum.ImportOption), ImportOption));

                                          btnCancel.Text = "Cancel";
                                          btnCancel.ButtonType = ButtonType.Cancel;
                                          btnCancel.DialogResult = DialogResult.None;

                                          actionProgress.Step = 1;
                                          actionProgress.Value = 0;
                                          actionProgress.Minimum = 0;
                                          actionProgress.Maximum = args.TotalItem;
                                      });
        }

        /// <summary>
        /// lblCounter.Tag holds the designer pattern "{0}/{1}", so Processed 3 of TotalItem 10
        /// reads "3/10". Processed must stay within the 0..TotalItem range set by the start event,
        /// or ProgressBar rejects the value with ArgumentOutOfRangeException.
        /// </summary>
        private void Accounting_ExportProgress(ProgressEventArgs args)
        {
            this.InvokeIfRequired(action =>
                                      {
                                          lblCounter.Text = string.Format(lblCounter.Tag.ToString(), args.Processed,
                                                                          args.TotalItem);
                                          actionProgress.Value = args.Processed;
                                      });
        }

        /// <summary>
        /// Turns Cancel into an OK Finish button whose DialogResult closes a modally shown form.
        /// The notification runs outside InvokeIfRequired, on the thread that raised this event.
        /// </summary>
        private void Accounting_ExportFinish(EventArgs obj)
        {
            this.InvokeIfRequired(action =>
                                      {
                                          Text = ActionType == AccountingEnum.ActionType.Export
                                                     ? string.Format("Export {0} completed", Enum.GetName(typeof(AccountingEnum.ExportOption), ExportOption))
                                                     : string.Format("Import {0} completed", Enum.GetName(typeof(AccountingEnum.ImportOption), ImportOption));

                                          btnCancel.ButtonType = ButtonType.OK;
                                          btnCancel.Text = "Finish";
                                          btnCancel.DialogResult = DialogResult.OK;
                                      });

            NotifyExportImportFinish();
        }

        /// <summary>
        /// Only Invoice and SupplierInvoice exports are announced; client, supplier and import jobs
        /// publish nothing. The check uses ExportOption as it stands when the finish event arrives.
        /// </summary>
        private void NotifyExportImportFinish()
        {
            if (ActionType == AccountingEnum.ActionType.Export)
            {
                switch (ExportOption)
                {
                    case AccountingEnum.ExportOption.Invoice:
                        NotifyExported(Invoices);
                        break;
                    case AccountingEnum.ExportOption.SupplierInvoice:
                        NotifyExported(SupplierInvoices);
                        break;
                }
            }
        }

        /// <summary>
        /// Publishes all records of the run as one Inserted change through ObserverHelper, to
        /// subscribers of RecordChangedEvent&lt;T&gt; for that record type.
        /// </summary>
        private void NotifyExported<T>(T[] records)
        {
            var arg = new RecordChangedEventArgs<T>(records, RecordState.Inserted);
            ObserverHelper.GetEvent<RecordChangedEvent<T>>().Publish(arg);
        }

        /// <summary>
        /// Confirms a stop request with a Yes/No box owned by this form. Yes sets obj.Cancel to
        /// true and No sets it to false.
        /// </summary>
        private void Accounting_Stoping(CancelActionArgs obj)
        {
            this.InvokeIfRequired(dlg =>
                                      {
                                          var result = MessageBox.Show(this, "Are you sure you want to cancel this action?", "Accounting Action", MessageBoxButtons.YesNo);
                                          obj.Cancel = result == DialogResult.Yes;
                                      });
        }

        /// <summary>
        /// Appends each processed record to the grid's list and selects it, so the grid follows the
        /// newest row. The call is marshalled through the grid control rather than the form.
        /// </summary>
        private void Accounting_ProcessAction(ExportImportAction action)
        {
            actionGrid1.InvokeIfRequired(dlg =>
                                      {
                                          _actionRecords.Add(action);
                                          actionGrid1.SelectedRecord = action;
                                      });
        }

        #endregion


    }
}
