/*
 * Imports records from a CSV file. The constructor fixes the record type and builds one
 * ImportField for each property of value or string type, marking the required ones.
 * PreparePresenter wires six control events, and Dispose removes them. Run reads the file into
 * _data, lists its columns and auto-maps. AutoMap, MapAll and UnmapAll change each field's
 * MappedFieldName, then RefreshFields rebinds the grids. Import checks that every required field
 * is mapped, builds one record for each row with values, and sends the batch to the service call
 * matching the record type. _data and _fields are the state all these handlers share.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Windows.Common;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Presenter;
using Qualetec.Windows.View.Import;

namespace Qualetec.Windows.Presenter.Import
{
    /// <summary>
    /// Imports customers, vehicles or invoices (the command info's RecordType) from a CSV file whose first line
    /// names the columns: each record field is mapped to a column (by name, in order, or by hand), and every row
    /// with values becomes a record.
    /// </summary>
    public class ImportPresenter : SearchPresenter<IImportView>
    {
        private const string Title = "Import Customer";
        /// <summary>
        /// Falls back to CustomerImportRecord when the command info or its RecordType is null.
        /// </summary>
        private readonly Type _recordType;
        private readonly ImportField[] _fields;
        /// <summary>
        /// Null until Run reads a file, and replaced on each later Run.
        /// </summary>
        private DataTable _data;

        public ImportPresenter(IImportView view, ImportCommandInfo commandInfo)
            : base(view)
        {
            _recordType = commandInfo != null && commandInfo.RecordType != null ? commandInfo.RecordType : typeof(CustomerImportRecord);
            // The required property names depend on the record type: RegistrationNumber for
            // vehicles, InvoiceTo and InvoiceNumber for invoices, and CustomerName otherwise.
            string[] required = _recordType == typeof(VehicleImportRecord) ? new[] { "RegistrationNumber" }
                : _recordType == typeof(InvoiceImportRecord) ? new[] { "InvoiceTo", "InvoiceNumber" } : new[] { "CustomerName" };
            // Class-typed properties other than string, such as nested objects or arrays, get no
            // field and so can't be imported. Only the Email field is flagged ToLowerCase.
            _fields = _recordType.GetProperties().Where(p => p.PropertyType.IsValueType || p.PropertyType == typeof(string)).Select(p => new ImportField
            {
                AvailableFieldName = p.Name,
                Required = required.Contains(p.Name),
                ToLowerCase = p.Name == "Email"
            }).ToArray();
        }

        private IImportControl Control { get { return View.ImportControl; } }

        public override void PreparePresenter()
        {
            base.PreparePresenter();
            Control.Run += Run;
            Control.Import += Import;
            Control.Close += Close;
            Control.AutoMap += AutoMap;
            Control.MapAll += MapAll;
            Control.UnmapAll += UnmapAll;
        }

        protected override void InitializeData()
        {
            // The update rule is only offered for customers, matching Import, which sends
            // UpdateExistingDate only in the customer request. The invoice options are shown only
            // for invoices.
            Control.AllowUpdateRule = _recordType == typeof(CustomerImportRecord);
            Control.DisplayInvoiceControl = _recordType == typeof(InvoiceImportRecord);
            RefreshFields();
        }

        private void RefreshFields()
        {
            // Because _fields is the same array each time and its items are changed in place, the
            // source is cleared first so the grid gets it as a fresh assignment.
            Control.ImportFieldDataSource = null;
            Control.ImportFieldDataSource = _fields;
            // Lists only mapped fields, as text like "CustomerName <- Name".
            Control.MappedFieldDataSource = _fields.Where(f => !string.IsNullOrWhiteSpace(f.MappedFieldName))
                .Select(f => f.AvailableFieldName + " <- " + f.MappedFieldName).ToList();
        }

        private string[] Columns
        {
            // Empty until a file has been read, so AutoMap then changes nothing and MapAll clears
            // every mapping.
            get { return _data == null ? new string[0] : _data.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray(); }
        }

        private void Run(object sender, EventArgs e)
        {
            // When the control reports invalid input, nothing is read and any earlier _data stays.
            if (!Control.Valid()) return;
            try
            {
                _data = ReadCsv(Control.FileToImport);
            }
            catch (IOException ex)
            {
                // An unreadable file leaves the previous _data in place.
                ApplicationManager.MessageShowWarning(ex.Message, Title);
                return;
            }
            Control.AvailableFieldDataSource = Columns.ToList();
            // Every Run re-maps by name; fields with no matching column keep their earlier
            // mapping.
            AutoMap(sender, e);
        }

        private void AutoMap(object sender, EventArgs e)
        {
            // Compares names with every character that is not a letter or digit dropped and the
            // rest lowercased. For example, "Customer Name", "customer_name" and "CustomerName"
            // all become "customername", and the first matching column wins.
            Func<string, string> key = s => new string(s.Where(char.IsLetterOrDigit).ToArray()).ToLowerInvariant();
            foreach (ImportField field in _fields)
                field.MappedFieldName = Columns.FirstOrDefault(c => key(c) == key(field.AvailableFieldName)) ?? field.MappedFieldName;
            RefreshFields();
        }

        private void MapAll(object sender, EventArgs e)
        {
            string[] columns = Columns;
            // Maps by position: field i takes column i, in the order GetProperties returned the
            // fields. With 5 fields and 3 columns, the last 2 fields end up unmapped.
            for (int i = 0; i < _fields.Length; i++)
                _fields[i].MappedFieldName = i < columns.Length ? columns[i] : null;
            RefreshFields();
        }

        private void UnmapAll(object sender, EventArgs e)
        {
            foreach (ImportField field in _fields)
                field.MappedFieldName = null;
            RefreshFields();
        }

        private void Close(object sender, EventArgs e)
        {
            View.CloseForm();
        }

        private void Import(object sender, EventArgs e)
        {
            // If Import is pressed before Run, the file is read first. The second check stops here
            // when that read was refused or failed.
            if (_data == null) Run(sender, e);
            if (_data == null) return;

            // A mapping to a column the current file lacks, left over from an earlier file, is
            // dropped here, so it can trip the required check.
            ImportField[] mapped = _fields.Where(f => !string.IsNullOrWhiteSpace(f.MappedFieldName) && _data.Columns.Contains(f.MappedFieldName)).ToArray();
            // Only the first unmapped required field is reported, so the user fixes them one at a
            // time.
            ImportField missing = _fields.FirstOrDefault(f => f.Required && !mapped.Contains(f));
            if (missing != null)
            {
                ApplicationManager.MessageShowWarning(string.Format("Map a column to {0}.", missing.AvailableFieldName), Title);
                return;
            }

            var records = new List<object>();
            int skipped = 0;
            foreach (DataRow row in _data.Rows)
            {
                // Rows without any value in the mapped columns are passed over without being
                // counted. Rows that have values but fail the required check are counted in
                // skipped.
                if (!row.RowHasValue(mapped)) continue;
                if (!row.HasRequiredValue(mapped))
                {
                    skipped++;
                    continue;
                }
                // Activator.CreateInstance needs a public parameterless constructor on the record
                // type.
                object record = Activator.CreateInstance(_recordType);
                foreach (ImportField field in mapped)
                    record.SetValue(row[field.MappedFieldName].ToString(), field);
                records.Add(record);
            }

            // The branch follows the record type, and anything not vehicle or invoice goes to
            // ImportCustomer. For invoices, HasLineItem is sent as the negation of the control's
            // InvoiceHasNoLineItem flag.
            ResponseBase response;
            if (_recordType == typeof(VehicleImportRecord))
                response = Agent.AccountReceivableService.ImportVehicle(new ImportVehicleRequest { VehicleRecords = records.Cast<VehicleImportRecord>().ToArray() });
            else if (_recordType == typeof(InvoiceImportRecord))
                response = Agent.AccountReceivableService.ImportInvoice(new ImportInvoiceRequest
                {
                    InvoiceRecords = records.Cast<InvoiceImportRecord>().ToArray(),
                    HasLineItem = !Control.InvoiceHasNoLineItem,
                    ItemDescriptionForLineItemLess = Control.ItemDescription
                });
            else
                response = Agent.AccountReceivableService.ImportCustomer(new ImportCustomerRequest
                {
                    CustomerRecords = records.Cast<CustomerImportRecord>().ToArray(),
                    UpdateExistingDate = Control.UpdateExistingData
                });
            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, Title);
                return;
            }
            // The noun is built from the type name: VehicleImportRecord becomes "vehicle". With 10
            // records built and 2 rows skipped, this reads "10 vehicle(s) imported, 2 row(s)
            // without a required value skipped."
            ApplicationManager.MessageShow(string.Format("{0} {2}(s) imported, {1} row(s) without a required value skipped.", records.Count, skipped, _recordType.Name.Replace("ImportRecord", "").ToLower()), Title);
        }

        /// <summary>
        /// Reads a CSV file (quoted values may hold commas, doubled quotes and line breaks); the first line names the columns.
        /// </summary>
        private static DataTable ReadCsv(string fileName)
        {
            // Works as one pass over the whole text with a quoted flag. A quote opens quoted mode
            // anywhere in a value, so a"b"c reads as abc. A lone CR, a lone LF or CRLF ends a row,
            // so a blank line becomes a row with one empty value.
            var table = new DataTable();
            var rows = new List<List<string>>();
            var row = new List<string>();
            var value = new StringBuilder();
            bool quoted = false;
            string text = File.ReadAllText(fileName);
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (quoted)
                {
                    if (c != '"') value.Append(c);
                    else if (i + 1 < text.Length && text[i + 1] == '"') value.Append(text[++i]);
                    else quoted = false;
                }
                else if (c == '"') quoted = true;
                else if (c == ',') { row.Add(value.ToString()); value.Clear(); }
                else if (c == '\r' || c == '\n')
                {
                    // Consumes CRLF as a single break, so Windows line endings don't produce an
                    // extra empty row.
                    if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
                    row.Add(value.ToString()); value.Clear();
                    rows.Add(row); row = new List<string>();
                }
                else value.Append(c);
            }
            // Keeps a last line that has no line break after it; a file ending in a line break
            // adds no empty row here.
            if (value.Length > 0 || row.Count > 0) { row.Add(value.ToString()); rows.Add(row); }
            // An empty file yields a table with no columns, so Columns is empty and no field can
            // be mapped.
            if (rows.Count == 0) return table;

            foreach (string name in rows[0])
            {
                // A blank header gets a name from its position, e.g. the third becomes "Column3".
                // A repeated name gets "_" appended until unique, so "Name","Name" gives "Name"
                // and "Name_". DataColumnCollection.Contains ignores case, so "name" after "Name"
                // also becomes "name_".
                string column = string.IsNullOrWhiteSpace(name) ? "Column" + (table.Columns.Count + 1) : name.Trim();
                while (table.Columns.Contains(column)) column += "_";
                table.Columns.Add(column);
            }
            foreach (List<string> values in rows.Skip(1))
                table.Rows.Add(values.Take(table.Columns.Count).Cast<object>().ToArray());
            return table;
        }

        /// <summary>
        /// Removes the same six control handlers that PreparePresenter added.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Control.Run -= Run;
                Control.Import -= Import;
                Control.Close -= Close;
                Control.AutoMap -= AutoMap;
                Control.MapAll -= MapAll;
                Control.UnmapAll -= UnmapAll;
            }
            base.Dispose(disposing);
        }
    }
}
