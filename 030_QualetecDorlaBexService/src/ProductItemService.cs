using Qualetec.DorlaBex.Service.Contracts;
using System.ServiceModel;

namespace Qualetec.DorlaBex.Service
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class ProductItemService : BaseService,
          IProductItemService
        , IProductPriceBookService
    {
        public ProductItemService()
        {
        }
    }
}
