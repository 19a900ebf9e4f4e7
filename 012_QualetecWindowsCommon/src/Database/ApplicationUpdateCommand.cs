/*
 * Prevalence command that keeps a single update-check record: if one exists, the first record gets
 * the new LastCheckDate; if none exists, the given object is stored.
 */
using System;
using System.Linq;
using Bamboo.Prevalence;

namespace Qualetec.Windows.Common.Database
{
	[Serializable]
	public class ApplicationUpdateCommand : ICommand
	{
		ApplicationUpdate obj;

		public ApplicationUpdateCommand(ApplicationUpdate obj)
		{
			// Null is rejected here, so Execute can read obj without checking.
			if (obj == null)
			{
				throw new ArgumentNullException("obj");
			}

			this.obj = obj;
		}

		#region ICommand Members

		object ICommand.Execute(object system)
		{
			var session = system as ApplicationDataSession;
			var item = session.ApplicationUpdates.FirstOrDefault();

			if (item != null)
			{
				item.LastCheckDate = obj.LastCheckDate;
			}
			else
			{
				session.ApplicationUpdates.Add(obj);
			}
			
			return true;
		}

		#endregion
	}
}
