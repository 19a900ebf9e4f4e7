/*
 * Declares the SMS template repository contract: an IQueryable over ISMSTemplate plus a
 * FindSmsTemplateRequest lookup.
 */
using System.Linq;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Contract
{
    public interface ISmsTemplateRepository : IUnitOfWorkRepository
    {
        IQueryable<ISMSTemplate> Find();
        QueryResult<ISMSTemplate> FindSmsTemplate(FindSmsTemplateRequest request);
    }
}
