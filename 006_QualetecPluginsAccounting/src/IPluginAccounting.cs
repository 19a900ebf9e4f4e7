/*
 * Contract that an accounting package plugin implements. Capability flags tell callers which
 * client, supplier and invoice imports and exports the plugin supports. It also gives length
 * limits for codes and numbers and provides the export and import operations themselves.
 */
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Plugins.Accounting.Args;
using System;

namespace Qualetec.Plugins.Accounting
{
   	public interface IPluginAccounting
    {
        int DefaultCount { get; }

        bool SupportsClientImport { get; }

        bool SupportsSupplierImport { get; }

        bool SupportsClientExport { get; }

        bool SupportsSupplierExport { get; }

        bool SupportsInvoiceExport { get; }

        bool SupportsSupplierInvoiceExport { get; }

        int MaxCustomerCodeLength { get; }

        int MaxSupplierCodeLength { get; }

        int MaxInvoiceNumberLength { get; }

        int MaxSupplierInvoiceNumberLength { get; }

        int MaxCustomerPaymentNumberLength { get; }

        bool UseAccountingRefCode { get; }

        bool HasAccountingPreferenceChanged { get; set; }

        /// <summary>
        /// A settable callback through which the plugin can pass results for each record out as
        /// SynchronizationArgs.
        /// </summary>
        Action<SynchronizationArgs> SynchronizeAction { get; set; }

		AccountingLabel Label { get; }
        
        /// <summary>
        /// Export methods take arrays of service records, while the import methods take no
        /// arguments.
        /// </summary>
        void ExportClient(Customer[] customers);

        void ExportInvoice(Invoice[] invoices);

        void ExportSupplier(Supplier[] suppliers);

        void ExportSupplierInvoice(SupplierInvoice[] supplierInvoices);
   
        void ImportClient();

        void ImportSupplier();

        void SetDefaultValue(string preferenceValue);
    }
}
