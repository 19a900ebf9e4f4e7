/*
 * Describes a panel raising one event per import or export of customers, vehicles and invoices.
 */
using System;

namespace Qualetec.Windows.View.Data
{
    public interface IImportExportDataControl
    {
        event EventHandler ImportCustomer;

        event EventHandler ImportVehicle;

        event EventHandler ImportInvoice;

        event EventHandler ExportCustomer;

        event EventHandler ExportVehicle;

        event EventHandler ExportInvoice;

    }
}
