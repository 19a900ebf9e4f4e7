/*
 * Declares the GST code repository contract: an IQueryable over IGstCode plus a lookup driven by
 * FindGstRequest.
 */
using System.Linq;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Contract
{
    public interface IGstRepository : IUnitOfWorkRepository
    {
        IQueryable<IGstCode> Find();
        QueryResult<IGstCode> FindGst(FindGstRequest request);
    }
}
