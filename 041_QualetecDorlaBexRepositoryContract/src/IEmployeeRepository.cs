/*
 * Declares the employee repository contract: a query root over IEmployee, a request-based employee
 * lookup and a name-only summary lookup.
 */
using System.Linq;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Contract
{
    public interface IEmployeeRepository : IUnitOfWorkRepository
    {
        IQueryable<IEmployee> Find();
        QueryResult<IEmployee> FindEmployee(FindEmployeeRequest request);
        /// <summary>
        /// Uses the shared FindEntitySummaryNameRequest and EntitySummaryName types, the same pair
        /// as ISupplierRepository.FindSupplierNameSummary.
        /// </summary>
        QueryResult<EntitySummaryName> FindEmployeeNameSummary(FindEntitySummaryNameRequest request);
    }
}
