/*
 * Stands in for the old System.Linq.Dynamic library: the string-based Where and OrderBy that the
 * repositories call, handed on to System.Linq.Dynamic.Core.
 */
using Core = System.Linq.Dynamic.Core;

namespace System.Linq.Dynamic
{
    public static class DynamicQueryable
    {
        public static IQueryable<T> Where<T>(this IQueryable<T> source, string predicate, params object[] values)
        {
            return Core.DynamicQueryableExtensions.Where(source, predicate, values);
        }

        public static IQueryable<T> OrderBy<T>(this IQueryable<T> source, string ordering, params object[] values)
        {
            return Core.DynamicQueryableExtensions.OrderBy(source, ordering, values);
        }
    }
}
