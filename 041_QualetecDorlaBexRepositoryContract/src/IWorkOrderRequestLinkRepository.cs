/*
 * Declares the work order request link repository contract, with two IQueryable roots, Find and
 * All, over IWorkOrderRequestLink.
 */
using System.Linq;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Contract
{
    public interface IWorkOrderRequestLinkRepository : IUnitOfWorkRepository
    {
        IQueryable<IWorkOrderRequestLink> Find();
        IQueryable<IWorkOrderRequestLink> All();
    }
}
