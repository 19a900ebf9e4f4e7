/*
 * Declares the contracts a unit of work relies on: repositories persist new, deleted or updated
 * domain objects and hand out a next number, while the unit of work queues registrations per
 * repository and later commits them.
 */
using System;
using System.Collections.Generic;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Repository
{
		/// Interfaces for all repositories
		public interface IUnitOfWorkRepository
        {
				void PersistNewItem(IDomainObject obj);
				void PersistDeletedItem(IDomainObject obj);
				void PersistUpdatedItem(IDomainObject obj);
				string NextNumber();
        }

		/// I am a unit of work
		public interface IUnitOfWork : IDisposable
        {
				void RegisterNew(IDomainObject obj, IUnitOfWorkRepository repository);
				void RegisterChanged(IDomainObject obj, IUnitOfWorkRepository repository);
				void RegisterRemoved(IDomainObject obj, IUnitOfWorkRepository repository);
				IEnumerable<IDomainObject> GetItems(TransactionType transactionType);
				void Commit();
        }
}
