/*
 * Merges four contracts into one WCF service contract and adds no operations of its own.
 */
using System.ServiceModel;

namespace Qualetec.DorlaBex.Service.Contracts
{
    [ServiceContract]
    public interface IAccountPayableService : ISupplierService, IPurchaseOrderService, ISupplierInvoiceService, IPartsTraderService
    {
    }
}
