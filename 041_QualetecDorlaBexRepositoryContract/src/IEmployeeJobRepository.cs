/*
 * Declares the employee job repository contract: a composable IQueryable over IEmployeeJob and two
 * lookups driven by the same request type.
 */
using System.Linq;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Contract
{
    public interface IEmployeeJobRepository : IUnitOfWorkRepository
    {
        IQueryable<IEmployeeJob> Find();
        QueryResult<IEmployeeJob> FindEmployeeJob(FindEmployeeJobRequest request);
        /// <summary>
        /// Takes the same FindEmployeeJobRequest as FindEmployeeJob but yields the concrete
        /// EmployeeJob type instead of the interface.
        /// </summary>
        QueryResult<EmployeeJob> FindEmployeeJobSummary(FindEmployeeJobRequest request);
    }
}
