/*
 * Declares the user data item repository contract, exposing only an IQueryable over IUserDataItem.
 */
using System.Linq;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Repository.Contract
{
    public interface IUserDataItemRepository : IUnitOfWorkRepository
    {
        IQueryable<IUserDataItem> Find();
    }
}
