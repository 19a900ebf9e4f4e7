using Qualetec.DorlaBex.Service.Contracts;
using System.ServiceModel;

namespace Qualetec.DorlaBex.Service
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class AccountPayableService : BaseService,
          IAccountPayableService
        , ISupplierService
        , IPurchaseOrderService
        , ISupplierInvoiceService
        , IPartsTraderService
    {
        public AccountPayableService()
        {

        }
    }
}
