/*
 * Declares the parts order repository contract, with two IQueryable roots, Find and All, over
 * IPartsTraderOrder.
 */
using System.Linq;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Repository.Contract
{
    public interface IPartsTraderOrderRepository : IUnitOfWorkRepository
    {
        IQueryable<IPartsTraderOrder> Find();
        IQueryable<IPartsTraderOrder> All();
    }
}
