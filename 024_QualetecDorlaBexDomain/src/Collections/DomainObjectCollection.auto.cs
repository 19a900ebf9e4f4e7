// automatically created by RightSketch on 17/11/2014 6:43:37 a.m., do not modify
using System;
using System.Linq;
using Qualetec.DorlaBex.Model;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using System.Dynamic;

namespace Qualetec.DorlaBex.Domain.Collections
{
	/// <summary>
	/// A base list for domain objects that adds lookup by Guid Id. Lookup and removal both run
	/// inside a lock on _syncRoot, so a removal cannot change the list while a lookup is scanning
	/// it. Callers can take the same lock through SyncRoot.
	/// </summary>
	[Serializable]
	public class DomainObjectCollection<T>: Collection<T> where T: IDomainObject
	{
		private object				_syncRoot	= new object();

									#region constructors & destructor

		/// <summary>
		/// The constructor is protected, so the list is only created through a subclass such as
		/// AccountCollection.
		/// </summary>
		protected DomainObjectCollection()
			:base()
		{
		}
		#endregion constructors & destructor

									#region properties

		public object SyncRoot
		{
			get { return _syncRoot; }
		}

		/// <summary>
		/// Returns default(T), which is null for these interface types, when no element has the
		/// given Id.
		/// </summary>
		public T this[Guid id]
		{
			get
			{
				return GetById(id);
			}
		}
		#endregion properties

									#region methods

		protected T GetById(Guid id)
		{
			lock ( _syncRoot )
			{
				// Scans the list with PLINQ while holding the lock. FirstOrDefault yields
				// default(T) for an empty list or when nothing matches.
				return this.AsParallel().Where(r => r.Id == id).FirstOrDefault();
			}
		}

		protected override void RemoveItem(int index)
		{
			lock ( _syncRoot )
			{
				// Collection<T>.Remove and RemoveAt both end up here, so every removal takes the
				// same lock as GetById.
				base.RemoveItem(index);
			}
		}
		#endregion methods
	}
}
