/*
 * Stores GST codes in the prevalence system and searches them by id and code. Inserts, updates and
 * deletes are wrapped in the matching GST commands. FindGst turns the request into a criteria
 * Query and passes it straight to the base ExecuteQuery, with no private query class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Queries;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Domain;
using System.Linq.Dynamic;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;
using Qualetec.DorlaBex.Service.Common;

namespace Qualetec.DorlaBex.Repository.Prevalence
{
    public class GstRepository : PrevalenceRepository<IGstCode>, IGstRepository
    {
        public GstRepository(Bamboo.Prevalence.PrevalenceEngine context)
            : base(context)
        {
        }

        protected override Bamboo.Prevalence.ICommand CreateInsertCommand(IGstCode obj)
        {
            return new AddGstCommand(obj);
        }

        protected override Bamboo.Prevalence.ICommand CreateUpdateCommand(IGstCode obj)
        {
            return new UpdateGstCommand(obj);
        }

        protected override Bamboo.Prevalence.ICommand CreateDeleteCommand(IGstCode obj)
        {
            return new DeleteGstCommand(obj);
        }

        public override IQueryable<IGstCode> Find()
        {
            return QualetecContext.Gsts.AsQueryable();
        }
        public QueryResult<IGstCode> FindGst(FindGstRequest request)
        {
            return ExecuteQuery(BuildQuery(request));
        }

        /// <summary>
        /// Collects the conditions in a list and leaves combining them into the Query to
        /// Helper.BuildCriterias. No paging is set on this Query, so the request's paging has no
        /// effect here.
        /// </summary>
        private Query BuildQuery(FindGstRequest request)
        {
            var query = new Query();
            var queryCollection = new List<Criteria>();

            // Guid.Empty skips the id condition and a blank Code skips the Like condition on Code,
            // so an empty request yields no criteria at all.
            if (request.GstId != Guid.Empty)
            {
                queryCollection.Add(new TheCriteria<Guid>(Operator.Equal) { Field = "Id", Value = request.GstId });
            }

            if (!string.IsNullOrWhiteSpace(request.Code))
            {
                queryCollection.Add(new TheCriteria<string>(Operator.Like) { Field = "Code", Value = request.Code });
            }

            Helper.BuildCriterias(query, queryCollection);
            return query;
        }
    }
}
