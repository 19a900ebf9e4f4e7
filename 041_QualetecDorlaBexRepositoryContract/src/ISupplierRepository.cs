/*
 * Declares the supplier repository contract: an IQueryable over ISupplier, an entity lookup, a
 * SupplierSummary lookup and a name summary.
 */
using System.Linq;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Contract
{
    public interface ISupplierRepository : IUnitOfWorkRepository
    {
        IQueryable<ISupplier> Find();
        QueryResult<ISupplier> FindSupplier(FindSupplierRequest request);
        QueryResult<SupplierSummary> FindSupplierSummary(FindSupplierSummaryRequest request);
        /// <summary>
        /// Uses the shared FindEntitySummaryNameRequest and EntitySummaryName pair, as
        /// IEmployeeRepository.FindEmployeeNameSummary does.
        /// </summary>
        QueryResult<EntitySummaryName> FindSupplierNameSummary(FindEntitySummaryNameRequest request);
    }
}
