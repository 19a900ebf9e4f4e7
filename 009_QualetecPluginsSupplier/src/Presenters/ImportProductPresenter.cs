/*
 * Runs a supplier price file import from a form. ProcessDataTobeSaved copies the chosen file path
 * and supplier into an ImportInfo and loads the format plug-in. Execute then checks that the file
 * can be opened, subscribes to the plug-in's progress events and starts the import on a background
 * thread. Progress goes straight from the plug-in's events to the view, and the end of the run,
 * success or error, is reported on the UI thread. While the import runs the form refuses to close;
 * a confirmed close asks the plug-in to stop and closes the form once the run ends.
 */
namespace Qualetec.Plugins.Supplier.Presenters
{
    using System;
    using System.Reactive.Concurrency;
    using System.Reactive.Linq;
    using System.Threading;
    using System.Windows.Forms;

    using Qualetec.Plugins.Supplier.Contracts;
    using Qualetec.Plugins.Supplier.Events;
    using Qualetec.Windows;
    using Qualetec.Windows.Commands;
    using Qualetec.Windows.Plugins.ControlProvider;
    using Qualetec.Windows.Presenter;

    internal class ImportProductPresenter : ModePresenter<IImportView>
    {
        #region Constructor

        public ImportProductPresenter(Command command)
            : base(command.FormBuilder.Form as IImportView)
        {
            this.command = command;
        }

        #endregion

        #region Members

        /// <summary>
        /// Kept to reach the built form, which is closed after a cancelled import.
        /// </summary>
        private Command command;

        /// <summary>
        /// Format plug-in chosen in ProcessDataTobeSaved; it performs the import and raises the
        /// progress events.
        /// </summary>
        private IPluginSupplier _pluginSupplier;

        /// <summary>
        /// Input and result of one run: FilePath and SupplierId are set before the import, and
        /// OnRunFinish reads ImportOk and ErrorMsg after the plug-in returns.
        /// </summary>
        private ImportInfo _importInfo;

        /// <summary>
        /// True from the start of the background work until the finish or error handler runs; while
        /// it is set the form refuses to close.
        /// </summary>
        private bool _importRunning;

        /// <summary>
        /// Set when the user confirms closing during an import, so that the form is closed after
        /// the run ends.
        /// </summary>
        private bool _cancelImport;

        #endregion

        #region Overrides

        protected override void InitializeData()
        {
            this.AddEventHandlers();

            base.InitializeData();

            base.View.ImportControl.SetInitialFocus();
        }

        /// <summary>
        /// Relies on ProcessDataTobeSaved having filled _importInfo and _pluginSupplier. Returns
        /// false without starting anything when the file cannot be opened; otherwise it returns
        /// true at once while the import continues in the background.
        /// </summary>
        protected override bool Execute()
        {
            System.IO.StreamReader sr = null;

            try
            {
                // The reader is opened only to test that the file can be read, and the finally
                // block closes it again before the import starts.
                sr = new System.IO.StreamReader(_importInfo.FilePath);
            }
            catch (Exception argEx)
            {
                if (argEx.Message.IndexOf("being used") > 0)
                {
                    // Rewords the locked-file message so that it names the application and the
                    // user instead of a process.
                    ApplicationManager.MessageShowWarning(argEx.Message.Replace("The process", "Qualetec").Replace("process", "user"), "File being used");
                }
                else
                {
                    ApplicationManager.MessageShowWarning(argEx.Message, "Import Fail");
                }

                return false;
            }

            finally
            {
                if (sr != null)
                {
                    sr.Close();
                }
            }

            // Subscribing before RunImport lets the plug-in's first progress events reach the
            // view.
            this.OnImporting();

            this.RunImport();

            return true;
        }

        protected override void ProcessDataTobeSaved()
        {
            this._importInfo = new ImportInfo();
            this._importInfo.FilePath = base.View.ImportControl.ImportPath;
            this._importInfo.SupplierId = base.View.ImportControl.SelectedSupplierId;

            // The plug-in is looked up from the selected format; the close handler and the import
            // helpers all use this instance.
            this._pluginSupplier = SupplierPluginLoader.GetSupplierFormat(base.View.ImportControl.SelectedFormat);
        }

        #endregion

        #region Private Methods

        #region Event Handlers

        private void AddEventHandlers()
        {
            base.View.ImportControl.BrowseFile += new System.EventHandler(this.ImportControl_BrowseFile);

            ((IFormHandler)base.View).FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.View_FormClosing);
        }

        private void RemoveEventHandlers()
        {
            base.View.ImportControl.BrowseFile -= new System.EventHandler(this.ImportControl_BrowseFile);

            ((IFormHandler)base.View).FormClosing -= new System.Windows.Forms.FormClosingEventHandler(this.View_FormClosing);
        }

        private void ImportControl_BrowseFile(object sender, EventArgs e)
        {
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Multiselect = false;
                openFileDialog.AddExtension = true;
                openFileDialog.Filter = "(*.csv)|*.csv|All files (*.*)|*.*";

                if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    base.View.ImportControl.ImportPath = openFileDialog.FileName;
                }
            }
        }

        /// <summary>
        /// While an import runs, every close is cancelled. Answering Yes only requests a stop, and
        /// OnRunFinish or the error handler closes the form once the plug-in returns.
        /// </summary>
        private void View_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this._importRunning)
            {
                e.Cancel = true;

                if (ApplicationManager.MessageShowYesNo("Importing price book is in progress.\n\rAre you sure you want to stop it?.", "Close confirmation") == DialogResult.Yes)
                {
                    this._cancelImport = true;

                    this._pluginSupplier.StopImport = true;
                }
            }
        }

        #endregion

        #region Import Helpers

        /// <summary>
        /// Observable.Start runs the import on the default Rx scheduler, off the UI thread.
        /// ObserveOn captures the synchronization context that is current when RunImport is called,
        /// so the error handler and OnRunFinish run on the UI thread. The empty next handler
        /// ignores the Unit value.
        /// </summary>
        private void RunImport()
        {
            Observable.Start(
                () =>
                    {
                        // Run Import Asynchronously
                        this._importRunning = true;

                        this._pluginSupplier.ImportProduct(this._importInfo);

                    }).
                ObserveOn(SynchronizationContext.Current)
                .Subscribe(
                    (action) =>
                        {
                        },
                        (ex) =>
                        {
                            // An exception from the plug-in skips OnRunFinish, so this handler
                            // repeats its cleanup: it clears the flag, detaches the plug-in events
                            // and closes the form if a stop was requested.
                            this._importRunning = false;
                            this.OnImportComplete();

                            ApplicationManager.MessageShowWarning(ex.Message, "Import Fail");

                            if (this._cancelImport)
                            {
                                this.command.FormBuilder.Form.Close();
                            }
                        },
                        this.OnRunFinish
                        ); //Run Import Asynchronously end
        }

        private void OnRunFinish()
        {
            this._importRunning = false;
            this.OnImportComplete(); // the format plug-in raises ImportComplete only once it has sent rows

            // ImportOk false means the import failed. With ImportOk true, a non-empty ErrorMsg is
            // shown as warnings alongside the success message.
            if (!this._importInfo.ImportOk)
            {
                ApplicationManager.MessageShowWarning(this._importInfo.ErrorMsg, "Import Fail");
            }
            else if (!string.IsNullOrWhiteSpace(this._importInfo.ErrorMsg))
            {
                ApplicationManager.MessageShowWarning(
                    "Price book(s) imported successfully. With the following warning:\r\n" + this._importInfo.ErrorMsg,
                    "Import Pricebook");
            }
            else
            {
                ApplicationManager.MessageShow("Price book(s) imported successfully.", "Import Pricebook");
            }

            if (this._cancelImport)
            {
                this.command.FormBuilder.Form.Close();
            }
        }

        #endregion

        #region Importing Events

        private void OnImporting()
        {
            this._pluginSupplier.ImportStart += new Action<ImportProgressEventArgs>(this._pluginSupplier_ImportStart);
            this._pluginSupplier.Importing += new Action<ImportProgressEventArgs>(this._pluginSupplier_Importing);
            this._pluginSupplier.ImportComplete += new Action(this._pluginSupplier_ImportComplete);
        }

        /// <summary>
        /// Detaches all three plug-in handlers. It is called from the ImportComplete, finish and
        /// error paths, so it can run more than once per import.
        /// </summary>
        private void OnImportComplete()
        {
            this._pluginSupplier.ImportStart -= new Action<ImportProgressEventArgs>(this._pluginSupplier_ImportStart);
            this._pluginSupplier.Importing -= new Action<ImportProgressEventArgs>(this._pluginSupplier_Importing);
            this._pluginSupplier.ImportComplete -= new Action(this._pluginSupplier_ImportComplete);
        }

        private void _pluginSupplier_ImportStart(ImportProgressEventArgs e)
        {
            base.View.ImportStart(e);
        }

        private void _pluginSupplier_Importing(ImportProgressEventArgs e)
        {
            base.View.Importing(e);
        }

        private void _pluginSupplier_ImportComplete()
        {
            this.OnImportComplete();
            base.View.ImportComplete();
        }

        #endregion

        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only the view handlers are removed here; the plug-in handlers are detached when
                // the run ends.
                this.RemoveEventHandlers();
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
