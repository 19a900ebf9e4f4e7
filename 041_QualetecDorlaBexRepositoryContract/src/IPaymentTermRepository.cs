/*
 * Declares the payment term repository contract: two IQueryable roots over IPaymentTerm plus a
 * FindPaymentTermRequest lookup.
 */
using System.Linq;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Contract
{
    public interface IPaymentTermRepository : IUnitOfWorkRepository
    {
        IQueryable<IPaymentTerm> Find();
        IQueryable<IPaymentTerm> All();
        QueryResult<IPaymentTerm> FindPaymentTerm(FindPaymentTermRequest request);
    }
}
