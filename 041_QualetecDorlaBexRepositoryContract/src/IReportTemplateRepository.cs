/*
 * Declares the report template repository contract, exposing only an IQueryable over
 * IReportTemplate.
 */
using System.Linq;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Repository.Contract
{
    public interface IReportTemplateRepository : IUnitOfWorkRepository
    {
        IQueryable<IReportTemplate> Find();
    }
}
