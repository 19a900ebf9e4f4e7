/*
 * Pairs a sequence of domain objects with a TotalRows count that is set separately from Records.
 */
using System.Collections.Generic;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Domain
{
    public class QueryResult<TOjbect> where TOjbect:IDomainObject
    {
        public IEnumerable<TOjbect> Records { get; set; }

        public int TotalRows { get; set; }
    }
}
