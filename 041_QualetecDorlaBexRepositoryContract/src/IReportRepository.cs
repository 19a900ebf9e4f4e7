/*
 * Declares the report repository contract, exposing only an IQueryable over IReport.
 */
using System.Linq;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Repository.Contract
{
    public interface IReportRepository : IUnitOfWorkRepository
    {
        IQueryable<IReport> Find();
    }
}
