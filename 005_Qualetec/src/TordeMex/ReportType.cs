/*
 * Reports that can be produced, numbered 1 to 19. No member is zero, so an unset ReportType holds
 * 0, which matches no report.
 */
namespace TordeMex
{
    public enum ReportType
    {
 
        Invoice = 1,

        InvoiceSummary = 2,

        WorkOrderSummary = 3,

        WorkOrder = 4,

        CustomerSummary = 5,

        QuoteSummary = 6,

        Quote = 7,

        ReceivedPaymentSummary = 8,

        PurchaseOrderSummary = 9,

        PurchaseOrder = 10,

        SupplierSummary = 11,

        SupplierInvoiceSummary = 12,

        SupplierInvoice = 13,

        SupplierPaymentSummary = 14,

        VehicleServiceHistory = 15,

        SMS = 16,

        InvoiceStatement = 17,
        
        SupplierInvoiceStatement = 18,

        GstReturn = 19
    }

}
