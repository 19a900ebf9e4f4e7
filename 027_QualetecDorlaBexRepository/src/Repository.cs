/*
 * Base class for repositories over one domain object type that turns each persist call into a
 * command: the untyped Persist methods cast to TObject, and the Execute methods ask the subclass
 * to build an insert, update or delete command, then hand it to the subclass's ExecuteCommand.
 */
using System.Linq;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Repository
{
	/// Repository<Tobject> - quick Persistance lib
    public abstract class Repository<TObject> : IUnitOfWorkRepository 
			where TObject : IDomainObject
    {
		/// <summary>
		/// Set once by the constructor and exposed read-only through Context; its type is left to
		/// subclasses.
		/// </summary>
		private object _context;

        public object Context
        {
            get
            {
                return _context;
            }
        }

        protected abstract void ExecuteCommand(ICommand command);
		protected Repository ( object context )
		{
			this._context = context;
		}
       
		protected virtual void ExecuteInsert(TObject obj)
        {
            var insert = CreateInsertCommand(obj);
            ExecuteCommand(insert);
        }

        protected virtual void ExecuteUpdate(TObject obj)
        {
            var update = CreateUpdateCommand(obj);
            ExecuteCommand(update);
        }

        protected virtual void ExecuteDelete(TObject obj)
        {
            var delete = CreateDeleteCommand(obj);
            ExecuteCommand(delete);
        }

		/// <summary>
		/// Called from UnitOfWork.Commit; an object that is not a TObject throws
		/// InvalidCastException here.
		/// </summary>
		public void PersistNewItem( IDomainObject obj )
        {
			ExecuteInsert((TObject)obj);
		}

		public void PersistDeletedItem( IDomainObject obj )
        {
			ExecuteDelete((TObject)obj);
		}

		public void PersistUpdatedItem( IDomainObject obj )
        {
			ExecuteUpdate((TObject)obj);
		}
		
		public abstract IQueryable<TObject> Find();
		
		protected abstract ICommand CreateInsertCommand(TObject obj);
        protected abstract ICommand CreateUpdateCommand(TObject obj);
        protected abstract ICommand CreateDeleteCommand(TObject obj);

		public abstract string NextNumber();

    }
}
