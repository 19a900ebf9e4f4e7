/*
 * Repository contract for contacts: Find and All both return IQueryable of IContact, and three
 * request-based methods return QueryResults of owners, name summaries and contact summaries.
 */
using System.Linq;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Contract
{
    public interface IContactRepository : IUnitOfWorkRepository
    {
        IQueryable<IContact> Find();
        IQueryable<IContact> All();
        /// <summary>
        /// Returns ContactOwner objects from the Domain.DomainObjects namespace rather than
        /// IContact, while the next two return DTO types.
        /// </summary>
        QueryResult<Domain.DomainObjects.ContactOwner> FindContactOwner(FindContactRequest request);
        QueryResult<EntitySummaryName> FindContactNameSummary(FindEntitySummaryNameRequest request);
        QueryResult<ContactSummary> FindEntitiesAsContact(FindContactSummaryRequest request);
    }
}
