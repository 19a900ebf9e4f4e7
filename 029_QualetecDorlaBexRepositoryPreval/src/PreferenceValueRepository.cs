/*
 * Repository for preference values in the prevalent system. Adds and edits become
 * AddPreferenceValueCommand and EditPreferenceValueCommand objects. Searches run the nested
 * PreferenceValueQueryCommand through ExecuteQuery. That command stores the request and applies
 * its filters as LINQ Where clauses when executed against the system.
 */
using System;
using System.Linq;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Service.Common.Request;
using System.Linq.Dynamic;
using Qualetec.DorlaBex.Domain.Collections;

namespace Qualetec.DorlaBex.Repository.Prevalence
{
    public class PreferenceValueRepository : PrevalenceRepository<IPreferenceValue>, IPreferenceValueRepository
    {
        public PreferenceValueRepository(PrevalenceEngine context) :
            base(context)
        {
        }

        protected override Bamboo.Prevalence.ICommand CreateInsertCommand(IPreferenceValue obj)
        {
            return new AddPreferenceValueCommand(obj);
        }

        protected override Bamboo.Prevalence.ICommand CreateUpdateCommand(IPreferenceValue obj)
        {
            return new EditPreferenceValueCommand(obj);
        }

        protected override Bamboo.Prevalence.ICommand CreateDeleteCommand(IPreferenceValue obj)
        {
            throw new NotImplementedException();
        }

        public override System.Linq.IQueryable<IPreferenceValue> Find()
        {
            return QualetecContext.PreferenceValues.AsQueryable();
        }

        public QueryResult<IPreferenceValue> FindPreferenceValue(FindPreferenceValueRequest request)
        {
            return ExecuteQuery(new PreferenceValueQueryCommand(request));;
        }

        /// <summary>
        /// Passes a null Query to the base and filters in the overridden Execute, using the saved
        /// request.
        /// </summary>
        class PreferenceValueQueryCommand : QueryCommand<IPreferenceValue>
        {
            private FindPreferenceValueRequest request;

            public PreferenceValueQueryCommand(FindPreferenceValueRequest request)
                : base(null)
            {
                this.request = request;
            }

            protected override System.Linq.IQueryable<IPreferenceValue> Find()
            {
                return QualetecSystem.PreferenceValues.AsQueryable();
            }

            public override object Execute(object system)
            {
                // QualetecSystem must be assigned before Find, which reads PreferenceValues from
                // it. If system is of another type, the as cast yields null.
                this.QualetecSystem = system as DorlaBexSystem;
                var results = Find();

                // Each filter that is set narrows the previous result, so the filters combine with
                // AND. Guid.Empty for Id or PreferenceId, or a blank description, skips that
                // filter.
                if (request.Id != Guid.Empty)
                {
                    results = results.Where(q => q.Id == request.Id);
                }
                if (request.PreferenceId != Guid.Empty)
                {
                    results = results.Where(q => q.PreferenceId == request.PreferenceId);
                }
                
                if (!string.IsNullOrWhiteSpace(request.PreferenceDescription))
                {
                    results = results.Where(q => Service.Common.Helper.Like(q.PreferenceDescription, request.PreferenceDescription));
                }

                // There is no paging or count here. TotalRows is not set, and Records is the
                // unevaluated filtered query.
                return new QueryResult<IPreferenceValue>() { Records = results };
            }
        }
    }
}
