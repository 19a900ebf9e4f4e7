/*
 * Carries the data for a supplier invoice command: the invoice DTO, its line items, an optional
 * purchase order with an order-to-invoice flag, an optional supplier with whether it may be
 * edited, and the invoice type.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using Qualetec.Windows.CommandInfos;

using SupplierInvoice = Qualetec.DorlaBex.Service.Common.DTO.SupplierInvoice;
using LineItem = Qualetec.DorlaBex.Service.Common.DTO.LineItem;
using PurchaseOrder = Qualetec.DorlaBex.Service.Common.DTO.PurchaseOrder;

#endregion

namespace Qualetec.Windows.Common.CommandInfos
{
    public class SupplierInvoiceCommandInfo : CommandInfo
    {
        #region Constructors

        /// <summary>
        /// Sets InvoiceType to Invoice so a default-built instance has it; values from an object
        /// initializer still win, since they are applied after the constructor runs.
        /// </summary>
        public SupplierInvoiceCommandInfo()
        {
            InvoiceType = TordeMex.InvoiceType.Invoice;
        } 
        #endregion

        #region Declarations

        public SupplierInvoice SupplierInvoice { get; set; }
        public IList<LineItem> LineItems { get; set; }
        public bool OrderToInvoice { get; set; }
        public PurchaseOrder PurchaseOrder { get; set; }
        public Guid? SupplierId { get; set; }
        public bool? AllowEditSupplier { get; set; }
        public TordeMex.InvoiceType InvoiceType { get; set; } 
        #endregion
    }
}
