/*
 * Gives repositories read and write access to an in-memory system held by a Bamboo.Prevalence
 * engine. The constructor takes the engine's prevalent system as a DorlaBexSystem and builds a
 * number generator through an overridable factory. Each subclass supplies Find to expose one
 * collection, which the dynamic-query ExecuteQuery filters, counts, sorts and pages under a lock.
 * Writes go to the engine through ExecuteCommand, and query commands go to the engine's
 * ExecuteQuery, with the result cast to the expected type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Repository.Prevalence
{
    public abstract class PrevalenceRepository<TObject>: Repository<TObject> where TObject: IDomainObject
    {
        private readonly object _sync = new object();
        private DorlaBexSystem _theSystem;
        private INumberGenerator<string> _numberGenerator;
        PrevalenceEngine engine;

        protected PrevalenceRepository(PrevalenceEngine context): base(context)
        {
            var ctx = context as PrevalenceEngine;
            // The `as` cast leaves this null if the prevalent system is some other type, and
            // QualetecContext then returns null.
            _theSystem = ctx.PrevalentSystem as DorlaBexSystem;
            // This virtual factory runs from the base constructor, before any derived constructor
            // body, so an override must not depend on fields that a derived constructor sets.
            InitializeNumberGenerator(ctx);
        }

        private void InitializeNumberGenerator(PrevalenceEngine engine)
        {
            _numberGenerator = this.CreateNumberGenerator(engine);
        }

        protected DorlaBexSystem QualetecContext { get { return this._theSystem; } }

        protected virtual INumberGenerator<string> CreateNumberGenerator(PrevalenceEngine context)
        {
            return new NumberGenerator(context);
        }

        public virtual QueryResult<TObject> ExecuteQuery(Query query)
        {
            // Queries on one repository instance run one at a time.
            lock (this._sync)
            {
                var qry = this.Find();
                var paging = query.Paging;
                int count = 0;
                // A filter is added only when the query holds criteria: Translate gives the
                // Dynamic LINQ predicate string and Values gives its parameters.
                if (query != null && query.Count > 0)
                {
                    qry = qry.Where(query.Translate(), query.Values());
                }
                IEnumerable<TObject> records;
                if (paging != null)
                {
                    // The count is taken after filtering but before paging, so it reports every
                    // match. For example, 45 matches with Skip 20 and Take 10 give 10 records and
                    // TotalRows 45. Without paging, TotalRows stays 0.
                    count = qry.Count();
                    if (!string.IsNullOrWhiteSpace(paging.OrderBy))
                    {
                        // Builds a Dynamic LINQ ordering such as "Name desc".
                        qry = qry.OrderBy(string.Format("{0} {1}", paging.OrderBy, (paging.Descending) ? "desc" : "asc"));
                    }
                    // AsOrdered keeps the sort order through the parallel Skip and Take.
                    records = qry.AsParallel().AsOrdered().Skip(paging.Skip).Take(paging.Take).AsEnumerable();
                }
                else
                {
                    // Nothing is materialised here: the records are produced when the caller
                    // enumerates them, after the lock is released.
                    records = qry.AsEnumerable();
                }

                return new QueryResult<TObject> { Records = records, TotalRows = count };
            }
        }

        protected virtual QueryResult<TObject> ExecuteQuery(QueryCommand<TObject> queryCommand)
        {
            return (this.Context as PrevalenceEngine).ExecuteQuery(queryCommand) as QueryResult<TObject>;
        }

        protected virtual QueryResult<TValue> ExecuteQuery<TValue>(QueryCommand<TValue> queryCommand) where TValue: IDomainObject
        {
            return (this.Context as PrevalenceEngine).ExecuteQuery(queryCommand) as QueryResult<TValue>;
        }

        /// <summary>
        /// Commands are run by the engine instead of being applied to _theSystem directly.
        /// </summary>
        protected override void ExecuteCommand(ICommand command)
        {
            (this.Context as PrevalenceEngine).ExecuteCommand(command);
        }

        /// <summary>
        /// Subclasses override this to choose the key that NextNumber passes to the number
        /// generator.
        /// </summary>
        protected virtual string GetKey()
        {
            return string.Empty;
        }

        public override string NextNumber()
        {
            return _numberGenerator.NextNumber(GetKey());
        }
    }
}
