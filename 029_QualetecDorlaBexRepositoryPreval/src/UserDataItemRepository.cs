/*
 * Maps user data item inserts, updates and deletes to their prevalence command objects for the
 * base repository. Reads use the shared context's UserDataItems collection as a queryable source.
 */
using System.Linq;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Domain;

namespace Qualetec.DorlaBex.Repository.Prevalence
{
    public class UserDataItemRepository : PrevalenceRepository<IUserDataItem>, IUserDataItemRepository
    {
        public UserDataItemRepository(PrevalenceEngine context) : base(context) { }

        protected override ICommand CreateInsertCommand(IUserDataItem obj)
        {
            return new AddUserDataItemCommand(obj);
        }

        protected override ICommand CreateUpdateCommand(IUserDataItem obj)
        {
            return new UpdateUserDataItemCommand(obj);
        }

        protected override ICommand CreateDeleteCommand(IUserDataItem obj)
        {
            return new DeleteUserDataItemCommand(obj);
        }

        public override IQueryable<IUserDataItem> Find()
        {
            return QualetecContext.UserDataItems.AsQueryable();
        }
    }
}
