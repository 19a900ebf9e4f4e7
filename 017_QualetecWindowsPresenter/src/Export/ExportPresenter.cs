/*
 * Exports records to a CSV file chosen by the user. PreparePresenter wires the view's Export and
 * Cancel events, and Dispose removes the same two handlers. On Export, FindRecords picks the
 * service call from the interface the view's control implements and returns null with a reason
 * when nothing can be exported. ToCsv then builds one header line and one line for each record
 * from the first record's readable properties of plain type. The text is written as UTF-8, and a
 * message reports the record count.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Presenter;
using Qualetec.Windows.View.Export;

namespace Qualetec.Windows.Presenter.Export
{
    /// <summary>
    /// Exports customers, vehicles or invoices (whichever the view's control is for) to a CSV file,
    /// one column for each plain value of the records the server returns.
    /// </summary>
    public class ExportPresenter : SearchPresenter<IExportView>
    {
        /// <summary>
        /// Serves as the save dialog title and as the caption of every message box here.
        /// </summary>
        private const string Title = "Export";

        public ExportPresenter(IExportView view, ExportCommandInfo commandInfo)
            : base(view)
        {
        }

        public override void PreparePresenter()
        {
            base.PreparePresenter();
            // Each handler added here is removed again in Dispose.
            View.Export += Export;
            View.Cancel += Cancel;
        }

        private void Cancel(object sender, EventArgs e)
        {
            View.CloseForm();
        }

        private void Export(object sender, EventArgs e)
        {
            string name;
            string message;
            // A null result covers both a failed service call and a control of no known kind, with
            // message giving the reason either way. An empty array is not null: it still opens the
            // save dialog and writes an empty file, since ToCsv returns an empty string for no
            // records.
            object[] records = FindRecords(View.Control, out name, out message);
            if (records == null)
            {
                ApplicationManager.MessageShowWarning(message, Title);
                return;
            }

            // The default file name comes from the record kind, e.g. "Invoices.csv".
            using (var dialog = new SaveFileDialog { Filter = "CSV files (*.csv)|*.csv", FileName = name + ".csv", Title = Title })
            {
                // Cancelling the dialog ends the export with no message at all.
                if (dialog.ShowDialog() != DialogResult.OK) return;
                try
                {
                    File.WriteAllText(dialog.FileName, ToCsv(records), Encoding.UTF8);
                }
                catch (IOException ex)
                {
                    // An IOException, e.g. the target file held open by another program, becomes a
                    // warning and skips the count message.
                    ApplicationManager.MessageShowWarning(ex.Message, Title);
                    return;
                }
            }
            ApplicationManager.MessageShow(string.Format("{0} record(s) exported.", records.Length), Title);
        }

        /// <summary>
        /// The control's type is tested as customer, then vehicle, then invoice, and the first
        /// match wins. Each control's All flag widens the request: inactive customers, discontinued
        /// vehicles, or unfiltered invoices.
        /// </summary>
        private static object[] FindRecords(IExportDataControl control, out string name, out string message)
        {
            var customer = control as IExportCustomerControl;
            if (customer != null)
            {
                name = "Customers";
                var response = Agent.AccountReceivableService.FindCustomerSummary(new FindCustomerSummaryRequest { IncludeInActive = customer.All });
                message = response.Message;
                return response.Success ? response.Customers : null;
            }

            var vehicle = control as IExportVehicleControl;
            if (vehicle != null)
            {
                name = "Vehicles";
                var response = Agent.AccountReceivableService.FindVehicleSummary(new FindVehicleSummaryRequest { IncludeDiscontinued = vehicle.All });
                message = response.Message;
                return response.Success ? response.Vehicles : null;
            }

            var invoice = control as IExportInvoiceControl;
            if (invoice != null)
            {
                name = "Invoices";
                var request = new FindInvoiceSummaryRequest();
                // With All set, the request goes out with no filters; otherwise every invoice
                // filter is copied from the control, blank or not.
                if (!invoice.All)
                {
                    request.InvoiceNumber = invoice.InvoiceNumber;
                    request.CustomerName = invoice.CustomerName;
                    request.InvoiceToName = invoice.InvoiceToName;
                    request.PlateNumber = invoice.VehiclePlateNumber;
                    request.InvoiceStatus = invoice.StatusId;
                    request.InvoiceCategory = invoice.InvoiceCategory;
                    request.FilterDateType = invoice.DateTypeFilter;
                    request.DatePeriod = invoice.Period;
                    request.InvoiceDateFrom = invoice.StartDate;
                    request.InvoiceDateTo = invoice.EndDate;
                }
                var response = Agent.AccountReceivableService.FindInvoiceSummary(request);
                message = response.Message;
                return response.Success ? response.Invoices : null;
            }

            // name is only null on this path, and Export never reads it here because records is
            // null.
            name = null;
            message = "Choose what to export.";
            return null;
        }

        /// <summary>
        /// The columns come from the first record's runtime type, and the same PropertyInfo list is
        /// read from every record. Nullable types are unwrapped before IsPlain, so an int? property
        /// counts as plain. Indexers are excluded because GetValue(record, null) supplies no index.
        /// </summary>
        private static string ToCsv(object[] records)
        {
            var csv = new StringBuilder();
            if (records.Length == 0) return string.Empty;
            PropertyInfo[] properties = records[0].GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.GetIndexParameters().Length == 0 && IsPlain(Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType))
                .ToArray();
            csv.AppendLine(string.Join(",", properties.Select(p => Quote(p.Name))));
            foreach (object record in records)
                csv.AppendLine(string.Join(",", properties.Select(p => Quote(Convert.ToString(p.GetValue(record, null))))));
            return csv.ToString();
        }

        private static bool IsPlain(Type type)
        {
            // Accepts primitives such as int, bool and double, enums, string, decimal, DateTime
            // and Guid. Any other type, such as a nested object, a collection or TimeSpan, gets no
            // column.
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(Guid);
        }

        private static string Quote(string value)
        {
            value = value ?? string.Empty;
            // Only values holding a comma, quote or line break are wrapped in quotes, with inner
            // quotes doubled. For example, a,b becomes "a,b", and say "hi" becomes "say ""hi""".
            return value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0 ? value : "\"" + value.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// Unhooks the two view events wired in PreparePresenter before the base cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                View.Export -= Export;
                View.Cancel -= Cancel;
            }
            base.Dispose(disposing);
        }
    }
}
