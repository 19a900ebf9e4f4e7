/*
 * Declares the parts order line repository contract, with two IQueryable roots, Find and All, over
 * IPartsTraderOrderPart.
 */
using System.Linq;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Repository.Contract
{
    public interface IPartsTraderOrderPartRepository : IUnitOfWorkRepository
    {
        IQueryable<IPartsTraderOrderPart> Find();
        IQueryable<IPartsTraderOrderPart> All();
    }
}
