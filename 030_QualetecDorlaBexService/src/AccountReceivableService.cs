using Qualetec.DorlaBex.Service.Contracts;
using System.ServiceModel;

namespace Qualetec.DorlaBex.Service
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class AccountReceivableService : BaseService,
          IAccountReceivableService
        , ICardService
        , ICustomerService
        , IEmployeeService
        , IContactService
        , INoteService
        , IVehicleService
        , IQuoteService
        , IWorkOrderService
        , IInvoiceService
    {
        public AccountReceivableService()
        {
        }
    }
}
