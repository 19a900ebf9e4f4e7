/*
 * Event data with no members; only the fact that the event occurred is passed on.
 */
using System;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.Windows.Common.Events
{
	public class AssignCategoryToPriceBookEventArgs : EventArgs
	{
		public AssignCategoryToPriceBookEventArgs()
		{
		}
	}

	
}
