/*
 * Wraps a lock id over the inherited Id: LockId reads and writes Id, so the two always hold the
 * same value.
 */
using System;
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
	[DataContract]
	public class Lock: DataTransferObject, ILock
	{
		[DataMember]
		public Guid LockId
		{
			get { return Id; }
			set { Id = value; }
		}

		public static Lock CreateNewLock(Guid recordLockId)
		{
			return new Lock {LockId = recordLockId};
		}
	}
}
