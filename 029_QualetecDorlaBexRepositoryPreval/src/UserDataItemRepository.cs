using Bamboo.Prevalence;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Domain;

namespace Qualetec.DorlaBex.Repository.Prevalence
{
    public class UserDataItemRepository : PrevalenceRepository<IUserDataItem>, IUserDataItemRepository
    {
        public UserDataItemRepository(PrevalenceEngine context) : base(context) { }
    }
}
