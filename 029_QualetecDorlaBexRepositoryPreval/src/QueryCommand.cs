/*
 * Base class for prevalence queries. Each query reads from the DorlaBexSystem handed to Execute,
 * can be filtered by a dynamic-LINQ Query, and can be paged into a QueryResult. Subclasses supply
 * the source set through Find, and may replace Execute with their own filtering. GetDateQuery
 * builds a Query of date criteria from an IDateRequest, and Execute applies such a Query through
 * its Where step.
 */
using Bamboo.Prevalence;
using TordeMex;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.Request;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic;

namespace Qualetec.DorlaBex.Repository.Prevalence
{
    public abstract class QueryCommand<TObject> : IQuery where TObject : IDomainObject
    {
        /// <summary>
        /// May be null. Execute then skips both the Where filter and the paging, because paging is
        /// read from this object.
        /// </summary>
        private System.Linq.Dynamic.Query _query;
        /// <summary>
        /// Called by Execute after QualetecSystem is set, so implementations can read the current
        /// system from that property.
        /// </summary>
        protected abstract IQueryable<TObject> Find();

        protected QueryCommand(Query query)
        {
              _query = query;
        }

        protected Query Query
        {
            get { return _query; }
            set { _query = value; }
        }

        protected DorlaBexSystem QualetecSystem { get; set; }

        public virtual object Execute(object system)
        {
            // Must be set before Find runs, since Find implementations read from this property. A
            // system that isn't a DorlaBexSystem leaves it null.
            QualetecSystem = system as DorlaBexSystem;

            var queryable = Find();
            var paging = _query != null ? _query.Paging : null;
            int total = 0;


            // An empty Query adds no Where, so every record from Find passes through.
            if (_query != null && _query.Any())
                queryable = queryable.Where(_query.Translate(), _query.Values());
            IEnumerable<TObject> result;

            if (paging != null)
            {
                // Counted before Skip and Take, so TotalRows reflects all matches. For example, 45
                // matches with Skip 20 and Take 10 give TotalRows 45 and at most 10 records.
                // Without paging, TotalRows stays 0.
                total = queryable.Count();
                // AsOrdered keeps the order Find produced under the parallel query, so Skip and
                // Take cut the page from that order.
                result = queryable.AsParallel().AsOrdered().Skip(paging.Skip).Take(paging.Take).AsEnumerable();
            }
            else
            {
                result = queryable.AsEnumerable();
            }
            return new QueryResult<TObject> { Records = result, TotalRows = total };
        }

        /// <summary>
        /// Returns an empty Query unless FilterDateType, DatePeriod and at least one of StartDate
        /// or EndDate are set. FilterDateType is turned into a field name with Enum.GetName on the
        /// given enum type, and every criterion compares that property.
        /// </summary>
        internal Query GetDateQuery(Type enumOfDateFilterType, IDateRequest request)
        {
            var query = new Query();
            if (request.FilterDateType.HasValue)
            {
                if (request.DatePeriod.HasValue)
                {
                    if (request.StartDate != null || request.EndDate != null)
                    {
                        // A missing bound falls back to the extreme DateTime value, so the range
                        // stays open on that side.
                        var startDate = request.StartDate ?? DateTime.MinValue;
                        var endDate = request.EndDate ?? DateTime.MaxValue;
                        var dateType = Enum.GetName(enumOfDateFilterType, request.FilterDateType.Value);

                        // Only these two fields are converted to UTC before comparing. Other date
                        // fields are compared as given.
                        if (dateType.Equals("CreatedDate", StringComparison.InvariantCultureIgnoreCase) ||
                            dateType.Equals("UpdatedDate", StringComparison.InvariantCultureIgnoreCase))
                        {
                            startDate = startDate.ToUniversalTime();
                            endDate = endDate.ToUniversalTime();
                        }

                        if (query.Any())
                            query.AddQuery(TheCriteria<string>.AndAlso());

                        // When both dates are given, DatePeriod is ignored and the range is
                        // inclusive at both ends.
                        if (request.StartDate != null && request.EndDate != null)
                        {
                            query.AddQuery(TheCriteria<string>.BeginBrecket())
                                .AddQuery(new TheCriteria<DateTime>(Operator.GreaterThanOrEqual) { Field = dateType, Value = startDate })
                                .AddQuery(TheCriteria<string>.AndAlso())
                                .AddQuery(new TheCriteria<DateTime>(Operator.LessThanOrEqual) { Field = dateType, Value = endDate })
                                .AddQuery(TheCriteria<string>.EndBrecket());
                        }
                        else if (request.StartDate != null)
                        {
                            // With only StartDate, the period chooses the comparison. With only
                            // EndDate, no criterion is added.
                            switch ((DatePeriod)request.DatePeriod)
                            {
                                case DatePeriod.Before:
                                    query.AddQuery(new TheCriteria<DateTime>(Operator.LessThan) { Field = dateType, Value = startDate.Date });
                                    break;
                                case DatePeriod.After:
                                    // After begins past the last second of the start day. A
                                    // StartDate of 09:30 compares against 23:59:59 of that day,
                                    // while Before compares against that day's midnight.
                                    query.AddQuery(new TheCriteria<DateTime>(Operator.GreaterThan) { Field = dateType, Value = startDate.Date.AddHours(23).AddMinutes(59).AddSeconds(59) });
                                    break;
                                case DatePeriod.Day:
                                    query.AddQuery(TheCriteria<string>.BeginBrecket())
                                        .AddQuery(new TheCriteria<DateTime>(Operator.GreaterThanOrEqual) { Field = dateType, Value = startDate.Date })
                                        .AddQuery(TheCriteria<string>.AndAlso())
                                        .AddQuery(new TheCriteria<DateTime>(Operator.LessThanOrEqual) { Field = dateType, Value = startDate.Date.AddHours(23).AddMinutes(59).AddSeconds(59) })
                                        .AddQuery(TheCriteria<string>.EndBrecket());
                                    break;
                                // These periods compare from StartDate up to DateTime.MaxValue,
                                // because EndDate is null on this branch.
                                case DatePeriod.Today:
                                case DatePeriod.Week:
                                case DatePeriod.Month:
                                case DatePeriod.ThisYear:
                                    query.AddQuery(TheCriteria<string>.BeginBrecket())
                                        .AddQuery(new TheCriteria<DateTime>(Operator.GreaterThanOrEqual) { Field = dateType, Value = startDate })
                                        .AddQuery(TheCriteria<string>.AndAlso())
                                        .AddQuery(new TheCriteria<DateTime>(Operator.LessThanOrEqual) { Field = dateType, Value = endDate })
                                        .AddQuery(TheCriteria<string>.EndBrecket());
                                    break;
                                default:
                                    throw new NotSupportedException(string.Format("Date period {0} is not supported", request.DatePeriod.Value));

                            }
                        }
                    }
                }
            }
            return query;
        }
    }
}
