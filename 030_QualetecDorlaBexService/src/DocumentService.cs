using Qualetec.DorlaBex.Service.Contracts;
using System.ServiceModel;

namespace Qualetec.DorlaBex.Service
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class DocumentService : BaseService,
          IDocumentService
        , IBlobService
        , INoteService
    {
        public DocumentService()
        {

        }
    }
}
