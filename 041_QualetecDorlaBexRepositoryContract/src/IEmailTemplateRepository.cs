/*
 * Declares the email template repository contract: an open IQueryable over IEmailTemplate plus a
 * request-driven lookup that returns a QueryResult.
 */
using System.Linq;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Contract
{
    public interface IEmailTemplateRepository : IUnitOfWorkRepository
    {
        IQueryable<IEmailTemplate> Find();
        QueryResult<IEmailTemplate> FindEmailTemplate(FindEmailTemplateRequest request);
    }
}
