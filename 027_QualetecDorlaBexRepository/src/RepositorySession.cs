/*
 * Shares a static data context and parses a fixed cash sales GUID on each read.
 */
using System;


namespace Qualetec.DorlaBex.Repository
{
	public class RepositorySession
	{
		public static object DataContext {get;set;}
	    public static Guid CashSalesId { get { return Guid.Parse("bd12317e-ae75-4d40-be6d-14b76c67e38d"); } }
	}
}
