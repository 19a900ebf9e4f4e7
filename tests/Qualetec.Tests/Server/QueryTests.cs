/*
 * Checks that a Query built from criteria becomes a dynamic LINQ predicate string, with parameter
 * values, that filters an in-memory list as each operator means. Names adds the criteria in the
 * order given, so connectives and brackets are passed as criteria of their own between
 * comparisons. It then applies Translate and Values to three fixed rows and returns the matching
 * names in list order.
 */
using System;
using System.Linq;
using System.Linq.Dynamic;
using Xunit;

namespace Qualetec.Tests.Server
{
    public class QueryTests
    {
        public class Row { public Guid Id { get; set; } public string Name { get; set; } public int Amount { get; set; } }

        static readonly Row[] Rows =
        {
            new Row { Id = Guid.NewGuid(), Name = "Alpha Motors", Amount = 5 },
            new Row { Id = Guid.NewGuid(), Name = "Beta Tyres", Amount = 10 },
            new Row { Id = Guid.NewGuid(), Name = "alpine glass", Amount = 20 },
        };

        static string[] Names(params Criteria[] criteria)
        {
            var query = new Query();
            foreach (var c in criteria) query.AddQuery(c);
            return Rows.AsQueryable().Where(query.Translate(), query.Values()).Select(r => r.Name).ToArray();
        }

        [Fact]
        public void EachOperatorFiltersAsMeant()
        {
            Assert.Equal(new[] { "Beta Tyres" }, Names(new TheCriteria<Guid>(Operator.EqualTo) { Field = "Id", Value = Rows[1].Id }));
            // Contains ignores case here, since "ALP" finds both "Alpha Motors" and "alpine
            // glass".
            Assert.Equal(new[] { "Alpha Motors", "alpine glass" }, Names(new TheCriteria<string>(Operator.Contains) { Field = "Name", Value = "ALP" }));
            Assert.Equal(new[] { "Alpha Motors", "alpine glass" }, Names(new TheCriteria<Guid[]>(Operator.ContainsIn) { Field = "Id", Value = new[] { Rows[0].Id, Rows[2].Id } }));
            Assert.Equal(new[] { "Beta Tyres" }, Names(new TheCriteria<string>(Operator.StartsWith) { Field = "Name", Value = "Be" }));
            // Amount at least 10 and below 20: 10 passes both bounds, 5 fails the first and 20
            // fails the second.
            Assert.Equal(new[] { "Beta Tyres" }, Names(new TheCriteria<int>(Operator.GreaterThanOrEqual) { Field = "Amount", Value = 10 },
                TheCriteria<string>.AndAlso(), new TheCriteria<int>(Operator.LessThan) { Field = "Amount", Value = 20 }));
            // Amount not 10 and (at most 5 or above 15): 5 passes the bracket's first test and 20
            // its second, while 10 fails the first condition.
            Assert.Equal(new[] { "Alpha Motors", "alpine glass" }, Names(new TheCriteria<int>(Operator.NotEquals) { Field = "Amount", Value = 10 },
                TheCriteria<string>.AndAlso(), TheCriteria<string>.BeginBrecket(), new TheCriteria<int>(Operator.LessThanOrEqual) { Field = "Amount", Value = 5 },
                TheCriteria<string>.OrElse(), new TheCriteria<int>(Operator.GreaterThan) { Field = "Amount", Value = 15 }, TheCriteria<string>.EndBrecket()));
        }
    }
}
