/*
 * Stands in for an accounting package provider plug-in (the packages that 006 loads from
 * Plugins\Accounting cannot be had here). Its ledger lives in a local JSON file: the path given
 * as the preference value, or LocalLedger.json beside this DLL.
 * Export keeps the customers, suppliers, invoices and supplier invoices it is sent (by their Id)
 * and hands each back with its ledger reference or exported date for the app to save; import
 * hands back the ledger's customers and suppliers that did not come from the app. Its label gives
 * the ledger file's path box the setup wizard and preference page show.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Plugins.Accounting.Args;

namespace Qualetec.Plugins.Accounting.LocalLedger
{
    public class LocalLedgerAccounting : AccountingBase
    {
        private string _path;

        public LocalLedgerAccounting()
            : base("LocalLedger")
        {
        }

        public class Account
        {
            public string Reference { get; set; }
            public Guid? AppId { get; set; }
            public string Code { get; set; }
            public string Name { get; set; }
            public string Email { get; set; }
        }

        public class Entry
        {
            public Guid AppId { get; set; }
            public string Number { get; set; }
            public string AccountReference { get; set; }
            public DateTime Date { get; set; }
            public decimal Total { get; set; }
        }

        public class Ledger
        {
            public List<Account> Customers { get; set; } = new List<Account>();
            public List<Account> Suppliers { get; set; } = new List<Account>();
            public List<Entry> Invoices { get; set; } = new List<Entry>();
            public List<Entry> SupplierInvoices { get; set; } = new List<Entry>();
        }

        public override bool SupportsClientImport { get { return true; } }
        public override bool SupportsSupplierImport { get { return true; } }
        public override bool SupportsClientExport { get { return true; } }
        public override bool SupportsSupplierExport { get { return true; } }
        public override bool SupportsInvoiceExport { get { return true; } }
        public override bool SupportsSupplierInvoiceExport { get { return true; } }

        private string FilePath
        {
            get
            {
                return string.IsNullOrEmpty(_path)
                    ? Path.Combine(Path.GetDirectoryName(GetType().Assembly.Location), "LocalLedger.json")
                    : _path;
            }
        }

        private Ledger Load()
        {
            if (!File.Exists(FilePath)) return new Ledger();
            return JsonConvert.DeserializeObject<Ledger>(File.ReadAllText(FilePath)) ?? new Ledger();
        }

        private void Save(Ledger ledger)
        {
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(ledger, Formatting.Indented));
        }

        public override AccountingLabel Label
        {
            get { return new LedgerLabel(); }
        }

        // The package's one setting: its ledger file's path, entered in a text box.
        private class LedgerLabel : AccountingLabel
        {
            public override string GetAccountingLabelDescription(AccountingEnum.LabelType label)
            {
                return "Ledger file (JSON), kept by the package:";
            }

            public override Contracts.IAccountingSettingControl CreateLabel(AccountingEnum.LabelType label)
            {
                return new LedgerFileBox();
            }
        }

        private class LedgerFileBox : System.Windows.Forms.TextBox, Contracts.IAccountingSettingControl
        {
            public void Setup() { Name = "txtLedgerFile"; }
            public void SetValues(string value) { Text = value; }
            public string GetValues() { return Text; }
        }

        public override void SetDefaultValue(string preferenceValue)
        {
            _path = preferenceValue;
        }

        public override void ExportClient(Customer[] customers)
        {
            base.ExportClient(customers);
            ExportAccounts(l => l.Customers, customers ?? new Customer[0], c => c.Id, c => c.CustomerCode, c => c.CustomerName,
                           c => c.Email, (c, reference) => c.AccountingReference = reference);
        }

        public override void ExportSupplier(Supplier[] suppliers)
        {
            base.ExportSupplier(suppliers);
            ExportAccounts(l => l.Suppliers, suppliers ?? new Supplier[0], s => s.Id, s => s.SupplierCode, s => s.CompanyName,
                           s => s.Email, (s, reference) => s.AccountingReference = reference);
        }

        public override void ExportInvoice(Invoice[] invoices)
        {
            base.ExportInvoice(invoices);
            ExportEntries(l => l.Invoices, l => l.Customers, invoices ?? new Invoice[0], i => i.Id, i => i.InvoiceNumber,
                          i => i.CustomerId, i => i.InvoiceDate, i => i.Subtotal + i.TaxTotal, i => i.ExportedDate = DateTime.Now);
        }

        public override void ExportSupplierInvoice(SupplierInvoice[] supplierInvoices)
        {
            base.ExportSupplierInvoice(supplierInvoices);
            ExportEntries(l => l.SupplierInvoices, l => l.Suppliers, supplierInvoices ?? new SupplierInvoice[0], i => i.Id,
                          i => i.SupplierInvoiceNumber, i => i.SupplierId, i => i.SupplierInvoiceDate,
                          i => i.Subtotal + i.TaxTotal, i => i.ExportedDate = DateTime.Now);
        }

        public override void ImportClient()
        {
            base.ImportClient();
            ImportAccounts(l => l.Customers, a =>
            {
                var customer = (Customer) Customer.CreateNew();
                customer.CustomerCode = a.Code;
                customer.CustomerName = a.Name;
                customer.Email = a.Email;
                customer.AccountingReference = a.Reference;
                return customer;
            }, c => c.Id);
        }

        public override void ImportSupplier()
        {
            base.ImportSupplier();
            ImportAccounts(l => l.Suppliers, a =>
            {
                var supplier = Supplier.CreateNew();
                supplier.SupplierCode = a.Code;
                supplier.CompanyName = a.Name;
                supplier.Email = a.Email;
                supplier.AccountingReference = a.Reference;
                return supplier;
            }, s => s.Id);
        }

        private void ExportAccounts<T>(Func<Ledger, List<Account>> accounts, T[] records, Func<T, Guid> id, Func<T, string> code,
                                       Func<T, string> name, Func<T, string> email, Action<T, string> setReference)
        {
            Ledger ledger = Load();
            var progress = new ProgressEventArgs {TotalItem = records.Length};
            OnStartExportImport(progress);
            foreach (T record in records)
            {
                if (Stopped()) break;
                Account account = accounts(ledger).FirstOrDefault(a => a.AppId == id(record));
                bool added = account == null;
                if (added)
                    accounts(ledger).Add(account = new Account {AppId = id(record), Reference = "LL" + (accounts(ledger).Count + 1).ToString("00000")});
                account.Code = code(record);
                account.Name = name(record);
                account.Email = email(record);
                setReference(record, account.Reference);
                if (SynchronizeAction != null) SynchronizeAction(new SynchronizationArgs(record) {State = added ? DataRowState.Added : DataRowState.Modified});
                OnProcessAction(added ? "Added" : "Updated", account.Reference + " " + account.Name,
                                added ? ActionState.Added : ActionState.Completed);
                Step(progress, true);
            }
            Save(ledger);
            Cleanup();
        }

        private void ExportEntries<T>(Func<Ledger, List<Entry>> entries, Func<Ledger, List<Account>> accounts, T[] records,
                                      Func<T, Guid> id, Func<T, string> number, Func<T, Guid> accountId, Func<T, DateTime> date,
                                      Func<T, decimal> total, Action<T> setExported)
        {
            Ledger ledger = Load();
            var progress = new ProgressEventArgs {TotalItem = records.Length};
            OnStartExportImport(progress);
            foreach (T record in records)
            {
                if (Stopped()) break;
                Account account = accounts(ledger).FirstOrDefault(a => a.AppId == accountId(record));
                if (account == null)
                {
                    OnProcessAction("Failed", number(record) + " has no account in the ledger", ActionState.Error);
                    Step(progress, false);
                    continue;
                }
                entries(ledger).RemoveAll(e => e.AppId == id(record));
                entries(ledger).Add(new Entry {AppId = id(record), Number = number(record), AccountReference = account.Reference,
                                               Date = date(record), Total = total(record)});
                setExported(record);
                if (SynchronizeAction != null) SynchronizeAction(new SynchronizationArgs(record) {State = DataRowState.Modified});
                OnProcessAction("Exported", number(record) + " " + account.Name, ActionState.Completed);
                Step(progress, true);
            }
            Save(ledger);
            Cleanup();
        }

        private void ImportAccounts<T>(Func<Ledger, List<Account>> accounts, Func<Account, T> create, Func<T, Guid> id)
        {
            Ledger ledger = Load();
            List<Account> pending = accounts(ledger).Where(a => a.AppId == null).ToList();
            var progress = new ProgressEventArgs {TotalItem = pending.Count};
            OnStartExportImport(progress);
            foreach (Account account in pending)
            {
                if (Stopped()) break;
                T record = create(account);
                var args = new SynchronizationArgs(record) {State = DataRowState.Added};
                if (SynchronizeAction != null) SynchronizeAction(args);
                if (args.Success) account.AppId = id(record);
                OnProcessAction(args.Success ? "Imported" : "Failed", account.Reference + " " + account.Name + (args.Message == null ? "" : " " + args.Message),
                                args.Success ? ActionState.Added : ActionState.Error);
                Step(progress, args.Success);
            }
            Save(ledger);
            Cleanup();
        }

        private bool Stopped()
        {
            if (!StopAction) return false;
            var args = new CancelActionArgs {Cancel = true};
            OnStoping(args);
            return args.Cancel;
        }

        private void Step(ProgressEventArgs progress, bool success)
        {
            progress.Processed++;
            if (success) progress.SuccessItem++; else progress.FailedItem++;
            progress.PercentComplete = progress.Processed * 100.0 / progress.TotalItem;
            OnExportImportProgress(progress);
        }

        protected override void Initialization()
        {
        }

        protected override void Cleanup()
        {
            OnExportImportFinish();
        }
    }
}
