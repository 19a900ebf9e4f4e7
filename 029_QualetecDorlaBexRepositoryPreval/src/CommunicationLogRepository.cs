/*
 * Appends communication log entries through an add command and finds them with a nested query
 * command. That command's Execute takes the prevalent system and reads its CommunicationLogs. It
 * applies a date filter built by GetDateQuery from the SmsLogFilterDate type and the request, then
 * optionally pages the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Prevalence
{
    public class CommunicationLogRepository : PrevalenceRepository<ICommunicationLog>, ICommunicationLogRepository
    {
        public CommunicationLogRepository(PrevalenceEngine context) : base(context) { }

        protected override ICommand CreateInsertCommand(ICommunicationLog obj)
        {
            return new AddCommunicationLogCommand(obj);
        }

        protected override ICommand CreateUpdateCommand(ICommunicationLog obj)
        {
            throw new NotImplementedException();
        }

        protected override ICommand CreateDeleteCommand(ICommunicationLog obj)
        {
            throw new NotImplementedException();
        }

        public override IQueryable<ICommunicationLog> Find()
        {
            return QualetecContext.CommunicationLogs.AsQueryable();
        }

        #region [ ICommunicationLogRepository ]
        
        public QueryResult<ICommunicationLog> FindCommunicationLog(FindCommunicationLogRequest request)
        {
            return ExecuteQuery(new QueryCommunicationCommand(request));
        }
        #endregion [ ICommunicationLogRepository ]

        #region [ QueryCommands ]
        private class QueryCommunicationCommand : QueryCommand<ICommunicationLog>
        {
            /// <summary>
            /// Kept from construction and read on each Execute for its paging and date fields.
            /// </summary>
            private FindCommunicationLogRequest _request;
            public QueryCommunicationCommand(FindCommunicationLogRequest request)
                : base(null)
            {
                _request = request;
            }

            protected override IQueryable<ICommunicationLog> Find()
            {
                return QualetecSystem.CommunicationLogs.AsQueryable();
            }

            public override object Execute(object system)
            {
                // A system that is not a DorlaBexSystem leaves QualetecSystem null, so Find would
                // throw a NullReferenceException.
                QualetecSystem = system as DorlaBexSystem;
                var communicationsLog = Find();

                var paging = _request.Paging;
                var totalRows = 0;

                var dateType = GetDateQuery(typeof (TordeMex.SmsLogFilterDate), _request);
                // The date criteria are applied only when GetDateQuery yields any; they go to the
                // System.Linq.Dynamic Where as a predicate string plus its parameter values.
                if (dateType.Any())
                    communicationsLog = communicationsLog.Where(dateType.Translate(), dateType.Values());

                IEnumerable<ICommunicationLog> queryResults;
                // The count covers every date-filtered entry before Skip and Take, so 30 matches
                // with Skip 20 and Take 20 give 10 records and TotalRows 30. Without paging, all
                // entries are returned and TotalRows stays 0.
                if (paging != null)
                {
                    totalRows = communicationsLog.Count();
                    // AsEnumerable only changes the static type; the sequence is still evaluated
                    // lazily when Records is read.
                    queryResults = communicationsLog.Skip(paging.Skip).Take(paging.Take).AsEnumerable();
                }
                else
                {
                    queryResults = communicationsLog.AsEnumerable();
                }

                return new QueryResult<ICommunicationLog>()
                {
                    Records = queryResults,
                    TotalRows = totalRows
                };
            }
        }
        #endregion [ Query Commands ]
    }
}
