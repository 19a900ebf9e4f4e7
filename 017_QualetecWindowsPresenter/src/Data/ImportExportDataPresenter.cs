/*
 * Wires the data control's six buttons to manager commands. Each import button opens the import
 * manager's search with an ImportCommandInfo: the customer import leaves RecordType unset, while
 * the vehicle and invoice imports name their record types. All three export buttons share one
 * handler that opens the export manager. The handlers are attached after base preparation and
 * detached in Dispose before the base dispose.
 */
using System;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Common.Presenter;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.View.Data;

namespace Qualetec.Windows.Presenter.Data
{
    /// <summary>
    /// The import/export hub: opens the customer, vehicle or invoice import or the data export screen.
    /// </summary>
    public class ImportExportDataPresenter : SearchPresenter<IImportExportDataView>
    {
        public ImportExportDataPresenter(IImportExportDataView view, ImportExportDataCommandInfo commandInfo)
            : base(view)
        {
        }

        public override void PreparePresenter()
        {
            base.PreparePresenter();
            View.DataControl.ImportCustomer += ImportCustomer;
            View.DataControl.ImportVehicle += ImportVehicle;
            View.DataControl.ImportInvoice += ImportInvoice;
            View.DataControl.ExportCustomer += Export;
            View.DataControl.ExportVehicle += Export;
            View.DataControl.ExportInvoice += Export;
        }

        private void ImportCustomer(object sender, EventArgs e)
        {
            // No RecordType is set here, unlike the vehicle and invoice imports.
            ApplicationManager.Manager<IImportManager>().Execute(new SearchCommand(pCommandInfo: new ImportCommandInfo()));
        }

        private void ImportVehicle(object sender, EventArgs e)
        {
            ApplicationManager.Manager<IImportManager>().Execute(new SearchCommand(pCommandInfo: new ImportCommandInfo { RecordType = typeof(VehicleImportRecord) }));
        }

        private void ImportInvoice(object sender, EventArgs e)
        {
            ApplicationManager.Manager<IImportManager>().Execute(new SearchCommand(pCommandInfo: new ImportCommandInfo { RecordType = typeof(InvoiceImportRecord) }));
        }

        /// <summary>
        /// Shared by all three export buttons, so which button was pressed is not passed on, and
        /// the export screen gets the same command info each time.
        /// </summary>
        private void Export(object sender, EventArgs e)
        {
            ApplicationManager.Manager<IExportManager>().Execute(new SearchCommand(pCommandInfo: new ExportCommandInfo()));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Every handler attached in PreparePresenter is removed here; Export comes off
                // each of the three export events once.
                View.DataControl.ImportCustomer -= ImportCustomer;
                View.DataControl.ImportVehicle -= ImportVehicle;
                View.DataControl.ImportInvoice -= ImportInvoice;
                View.DataControl.ExportCustomer -= Export;
                View.DataControl.ExportVehicle -= Export;
                View.DataControl.ExportInvoice -= Export;
            }
            base.Dispose(disposing);
        }
    }
}
