/*
 * Stores locks through the prevalence repository base. Locks are added and deleted through their
 * command objects, and Find exposes the context's Locks collection as an IQueryable for callers to
 * filter.
 */
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;
using System;
using System.Linq;

namespace Qualetec.DorlaBex.Repository.Prevalence
{
    public class LockRepository : PrevalenceRepository<ILock>, ILockRepository
    {
        public LockRepository(PrevalenceEngine context) : base(context){}

        protected override ICommand CreateInsertCommand(ILock obj)
        {
            return new AddLockCommand(obj);
        }

        protected override ICommand CreateUpdateCommand(ILock obj)
        {
            throw new NotImplementedException();
        }

        protected override ICommand CreateDeleteCommand(ILock obj)
        {
            return new DeleteLockCommand(obj);
        }

        /// <summary>
        /// Queries on the result are composed over the collection and run only when enumerated.
        /// </summary>
        public override IQueryable<ILock> Find()
        {
            return QualetecContext.Locks.AsQueryable();
        }
    }
}
