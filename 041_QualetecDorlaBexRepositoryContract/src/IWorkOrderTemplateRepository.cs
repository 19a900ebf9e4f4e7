/*
 * Declares the work order template repository contract: an IQueryable over IWorkOrderTemplate plus
 * a FindWorkOrderTemplateRequest lookup.
 */
using System.Linq;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Contract
{
    public interface IWorkOrderTemplateRepository : IUnitOfWorkRepository
    {
        IQueryable<IWorkOrderTemplate> Find();
        QueryResult<IWorkOrderTemplate> FindWorkOrderTemplate(FindWorkOrderTemplateRequest request);
    }
}
