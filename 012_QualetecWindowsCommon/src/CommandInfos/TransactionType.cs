/*
 * Splits payment transactions into invoice and supplier invoice; Invoice is 0, so it is the
 * default.
 */
namespace Qualetec.Windows.Common.CommandInfos
{
    public enum TransactionType
    {
        Invoice = 0,
        SupplierInvoice
    }
}
