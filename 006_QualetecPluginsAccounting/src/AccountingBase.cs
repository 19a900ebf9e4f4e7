/*
 * Supplies the shared behaviour of an accounting package plug-in. Every capability property
 * reports false or zero until a package overrides it. The Export and Import methods in the base
 * only run the abstract Initialization. The protected On methods raise the progress, finish, stop
 * and action events, and only when a handler is attached. Stop and OnStoping share the StopAction
 * flag: Stop sets it so a running job can see it, and OnStoping clears it again after notifying
 * Stoping handlers.
 */
using System;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Plugins.Accounting.Args;
using Qualetec.Windows.Plugins;

// ReSharper disable once CheckNamespace

namespace Qualetec.Plugins.Accounting
{
    /// <summary>
    /// Base of the accounting package plug-ins loaded from Plugins\Accounting. A package says what
    /// it supports and overrides the matching Export*/Import* methods, raising the events below.
    /// </summary>
    public abstract class AccountingBase : Plugin, IPluginAccounting
    {
        #region Properties

        /// <summary>
        /// Backing store for SynchronizeAction; this class only stores the delegate and never
        /// invokes it.
        /// </summary>
        private Action<SynchronizationArgs> _syncAction;

        protected AccountingBase(string pluginName)
            : base(pluginName)
        {
        }

        /// <summary>
        /// Set to true by Stop and set back to false only inside OnStoping, and only when a Stoping
        /// handler is attached.
        /// </summary>
        protected bool StopAction { get; private set; }

        /// <summary>
        /// All capability members below default to false or 0; a package opts in by overriding the
        /// ones it supports.
        /// </summary>
        public virtual int DefaultCount { get { return 0; } }

        public virtual bool SupportsClientImport { get { return false; } }

        public virtual bool SupportsSupplierImport { get { return false; } }

        public virtual bool SupportsClientExport { get { return false; } }

        public virtual bool SupportsSupplierExport { get { return false; } }

        public virtual bool SupportsInvoiceExport { get { return false; } }

        public virtual bool SupportsSupplierInvoiceExport { get { return false; } }

        public virtual int MaxCustomerCodeLength { get { return 0; } }

        public virtual int MaxSupplierCodeLength { get { return 0; } }

        public virtual int MaxInvoiceNumberLength { get { return 0; } }

        public virtual int MaxSupplierInvoiceNumberLength { get { return 0; } }

        public virtual int MaxCustomerPaymentNumberLength { get { return 0; } }

        public virtual bool UseAccountingRefCode { get { return false; } }

        /// <summary>
        /// A plain settable flag; no code in this class reads or writes it.
        /// </summary>
        public bool HasAccountingPreferenceChanged { get; set; }

        public Action<SynchronizationArgs> SynchronizeAction
        {
            get { return _syncAction; }
            set { _syncAction = value; }
        }

        /// <summary>
        /// Null by default; AccountingPreferenceController's LoadPreference then shows only the
        /// package name and no setting control.
        /// </summary>
        public virtual AccountingLabel Label
        {
            get { return null; }
        }

        #endregion

        #region Event

        public event Action<ProgressEventArgs> ExportImportStart;
        public event Action<ProgressEventArgs> ExportImportProgress;
        public event Action<EventArgs> ExportImportFinish;
        public event Action<CancelActionArgs> Stoping;
        public event Action<ExportImportAction> ProcessAction;

        #endregion

        #region Method

        /// <summary>
        /// Each base Export or Import method only runs Initialization; an override decides itself
        /// whether to call base.
        /// </summary>
        public virtual void ExportClient(Customer[] customers)
        {
            Initialization();
        }

        public virtual void ExportInvoice(Invoice[] invoices)
        {
            Initialization();
        }

        public virtual void ExportSupplier(Supplier[] suppliers)
        {
            Initialization();
        }

        public virtual void ExportSupplierInvoice(SupplierInvoice[] supplierInvoices)
        {
            Initialization();
        }

        public virtual void ImportClient()
        {
            Initialization();
        }

        public virtual void ImportSupplier()
        {
            Initialization();
        }

        /// <summary>
        /// GetDefaultAccounting calls this with the stored AccountingValues string, or with null
        /// when that value is missing.
        /// </summary>
        public abstract void SetDefaultValue(string preferenceValue);

        public void Stop()
        {
            StopAction = true;
        }

        /// <summary>
        /// Initialization runs at the start of every base Export and Import method. Cleanup is
        /// declared here, but no method in this class calls it.
        /// </summary>
        protected abstract void Initialization();

        protected abstract void Cleanup();

        protected void OnStartExportImport(ProgressEventArgs e)
        {
            if (ExportImportStart != null) ExportImportStart(e);
        }

        protected void OnExportImportProgress(ProgressEventArgs e)
        {
            if (ExportImportProgress != null) ExportImportProgress(e);
        }

        protected void OnExportImportFinish()
        {
            if (ExportImportFinish != null) ExportImportFinish(EventArgs.Empty);
        }

        /// <summary>
        /// StopAction is reset only when a handler exists; with no subscriber a pending Stop stays
        /// set.
        /// </summary>
        protected void OnStoping(CancelActionArgs args)
        {
            if (Stoping != null)
            {
                Stoping(args);
                StopAction = false;
            }
        }

        /// <summary>
        /// Each call builds a fresh ExportImportAction with a new Guid, so two entries with the
        /// same text still get different Ids.
        /// </summary>
        protected void OnProcessAction(string action, string description, ActionState state = ActionState.None)
        {
            if (ProcessAction != null)
                ProcessAction(new ExportImportAction
                              {Id = Guid.NewGuid(), Action = action, Description = description, State = state});
        }

        #endregion
    }
}
