/*
 * Repository for preferences in the prevalent system. Adds and edits become AddPreferenceCommand
 * and EditPreferenceCommand objects. Searches run through ExecuteQuery with the nested
 * PreferenceQueryCommand. Its criteria Query is built from the request when the command is
 * created, and its source is the Preferences collection of the system it executes against.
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

namespace Qualetec.DorlaBex.Repository.Prevalence
{
    public class PreferenceRepository : PrevalenceRepository<IPreference>, IPreferenceRepository
    {
        public PreferenceRepository(PrevalenceEngine context) :
            base(context)
        {

        }

        protected override Bamboo.Prevalence.ICommand CreateInsertCommand(IPreference obj)
        {
            return new AddPreferenceCommand(obj);
        }

        protected override Bamboo.Prevalence.ICommand CreateUpdateCommand(IPreference obj)
        {
            return new EditPreferenceCommand(obj);
        }

        protected override Bamboo.Prevalence.ICommand CreateDeleteCommand(IPreference obj)
        {
            throw new NotImplementedException();
        }

        public override System.Linq.IQueryable<IPreference> Find()
        {
            return QualetecContext.Preferences.AsQueryable();
        }

        public QueryResult<IPreference> FindPreference(FindPreferenceRequest request)
        {
            return ExecuteQuery(new PreferenceQueryCommand(request));
        }

        class PreferenceQueryCommand : QueryCommand<IPreference>
        {
            public PreferenceQueryCommand(FindPreferenceRequest request)
                : base(null)
            {
                this.Query = BuildQuery(request);
            }

            /// <summary>
            /// Reads from the system the command executes against, not from the repository's
            /// QualetecContext.
            /// </summary>
            protected override System.Linq.IQueryable<IPreference> Find()
            {
                return QualetecSystem.Preferences.AsQueryable();
            }

            /// <summary>
            /// Builds up to two equality criteria joined by an AndAlso marker: Id when PreferenceId
            /// is set, and PreferenceType when it is positive. With both set, the result is [Id ==
            /// x, AndAlso, PreferenceType == 3]. With only the type set, it is [PreferenceType ==
            /// 3].
            /// </summary>
            private Query BuildQuery(FindPreferenceRequest request)
            {
                var q = new Query();

                if (request.PreferenceId != Guid.Empty)
                {
                    q.AddQuery(new TheCriteria<Guid>(Operator.EqualTo)
                    {
                        Field = "Id",
                        Value = request.PreferenceId,
                    });
                }

                // A PreferenceType of zero or less means no type filter.
                if (request.PreferenceType > 0)
                {
                    // The connector is added only when a criterion already comes before it, so the
                    // Query never starts with a dangling AndAlso.
                    if (q.Any())
                        q.AddQuery(TheCriteria<string>.AndAlso());

                    q.AddQuery(new TheCriteria<int>(Operator.EqualTo)
                    {
                        Field = "PreferenceType",
                        Value = request.PreferenceType,
                    });
                }

                return q;
            }
        }
    }
}
