/*
 * Declares the entity contact repository contract, with two IQueryable roots over IEntityContact
 * and a single-pair lookup.
 */
using System;
using System.Linq;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Repository.Contract
{
    public interface IEntityContactRepository : IUnitOfWorkRepository
    {
        IQueryable<IEntityContact> Find();
        /// <summary>
        /// Keyed directly by a contact Guid and an entity Guid rather than by a request object.
        /// </summary>
        QueryResult<IEntityContact> FindEntityContact(Guid contactId, Guid entityId);
        IQueryable<IEntityContact> All();
    }
}
