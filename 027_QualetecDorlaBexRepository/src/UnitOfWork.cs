/*
 * Collects insert, update and delete registrations against domain objects and later replays them
 * through each object's repository. Every Register call stamps audit fields on the object, using
 * the session's user id when a session is present, and appends an Operation with its repository
 * and time. Commit sorts the queue by that time and persists each entry. It audits and resets the
 * objects that support it, then empties the queue and takes a fresh key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Qualetec.Auditor.Contract;
using Qualetec.DorlaBex.Model;
using System.Data;

namespace Qualetec.DorlaBex.Repository
{
	public class UnitOfWork : IUnitOfWork
	{	
		/// Implements IDisposable
		public void Dispose()
        {
            // Clears and drops the queue and session; registering or committing afterwards would
            // find no list, so the instance is finished after this.
            if (_operations != null)
                _operations.Clear();
            _operations = null;
            _session = null;
        }
		
		public UnitOfWork()
            : this(null)
        {
        }
		
		public UnitOfWork(IApplicationSession session)
        {
            // Key identifies the current batch; Commit replaces it after a full run.
            _key = Guid.NewGuid();
            _operations = new List<Operation>();
            _session = session;
        } 

		public System.Guid Key { get { return _key; } }
		public IApplicationSession Session { get { return _session; } }
		
		public void RegisterNew(IDomainObject domainObject, IUnitOfWorkRepository repository)
        {
			/// fills the tracking information for the object via some session
			if (_session != null)
            {
                domainObject.CreatedBy = _session.UserId;
                domainObject.UpdatedBy = _session.UserId;
            }
            // Both dates are stored in UTC, while ProcessDate below uses local time and is read
            // only for ordering in Commit.
            domainObject.CreatedDate = DateTime.Now.ToUniversalTime();
            domainObject.UpdatedDate = DateTime.Now.ToUniversalTime();
			
			var operation = new Operation
                {
                    Type = TransactionType.Insert,
                    DomainObject = domainObject,
                    Repository = repository,
                    ProcessDate = DateTime.Now
                };
            _operations.Add(operation);
        } 
		
		public void RegisterChanged(IDomainObject domainObject, IUnitOfWorkRepository repository)
        {
			if (_session != null)
            {
                domainObject.UpdatedBy = _session.UserId;
            }
            domainObject.UpdatedDate = DateTime.Now.ToUniversalTime();

            /// add to operation
            var operation = new Operation
                {
                    Type = TransactionType.Update,
                    DomainObject = domainObject,
                    Repository = repository,
                    ProcessDate = DateTime.Now
                };
            _operations.Add(operation);
        }
		
		public void RegisterRemoved(IDomainObject domainObject, IUnitOfWorkRepository repository)
        {
			/// for auditing purposes
			if (_session != null)
            {
                domainObject.UpdatedBy = _session.UserId;
            }
            domainObject.UpdatedDate = DateTime.Now.ToUniversalTime();
			
			/// add to operation
            var operation = new Operation
                {
                    Type = TransactionType.Delete,
                    DomainObject = domainObject,
                    Repository = repository,
                    ProcessDate = DateTime.Now
                };
            _operations.Add(operation);
        }		
		
		public IEnumerable<IDomainObject> GetItems(TransactionType transactionType)
        {
			// Deferred query over the live list: it reflects registrations made before enumeration
			// and yields nothing after Commit has cleared it.
			return _operations.Where(o => o.Type == transactionType).Select(o => o.DomainObject);
		}

		public IEnumerable<IDomainObject> GetItems()
        {
			return _operations.Select(o => o.DomainObject);
		}
		
		public void Commit()
        {			
			/// persist the queued operations in order
            foreach (var operation in _operations.OrderBy(o => o.ProcessDate))
            {
                switch (operation.Type)
                {
                    case TransactionType.Insert:
                        operation.Repository.PersistNewItem(operation.DomainObject);
                        break;
                    case TransactionType.Delete:
                        operation.Repository.PersistDeletedItem(operation.DomainObject);
                        break;
                    case TransactionType.Update:
                        operation.Repository.PersistUpdatedItem(operation.DomainObject);
                        break;
                }
                // Runs after persisting each item; if a repository call throws, later items are
                // skipped and the queue and key are left uncleared and unchanged.
                AuditObject(operation.DomainObject as IAuditable, operation.Type);
                ResetObjectState(operation.DomainObject as ITrackable);
            }
            _operations.Clear();
            _key = Guid.NewGuid();		
		}
				
		void ResetObjectState(ITrackable trackable)
        {
            if (trackable != null)
                trackable.ResetObjectState();
        }
		void AuditObject(IAuditable auditable, TransactionType type)
        {
            if (auditable == null)
                return;

            // Maps Delete to Deleted, Insert to Added and anything else to Modified.
            var state = type == TransactionType.Delete ? DataRowState.Deleted : type == TransactionType.Insert ? DataRowState.Added : DataRowState.Modified;

            // Only updates pass the changed members, read from the object as ITrackable; inserts
            // and deletes audit with no member list.
            if (type == TransactionType.Update)
            {
                var trackable = auditable as ITrackable;
                auditable.Audit(state, trackable.GetModifiedMembers(),_session);
            }
            else
                auditable.Audit(state, (List<IModifiedMemberInfo>)null,_session);
        }		
		
		/// <summary>
		/// One queued registration: the object, its action, its repository and the local time used
		/// to order Commit.
		/// </summary>
		private sealed class Operation
        {
            public IDomainObject DomainObject { get; set; }
            public TransactionType Type { get; set; }
           
			public DateTime ProcessDate { get; set; }
            
			public IUnitOfWorkRepository Repository { get; set; }
        }
		IApplicationSession _session = null;
		Guid _key;
		List<Operation> _operations;
	}
	/// <summary>
	/// New and AddNew equal Insert and Amend equals Update, so Commit's switch handles the aliases
	/// under those cases.
	/// </summary>
	public enum TransactionType { Insert, Update, Delete, New = Insert, AddNew = Insert, Amend = Update }

}
