/*
 * Keeps user sessions in the prevalence engine. Sessions are created with a caller-chosen id,
 * looked up by session or by user, and released by deleting their records. Reads run through two
 * nested query commands: getSession filters by session id, and getSessions filters by user id
 * after joining each session to its user's credentials. The release methods first read sessions
 * through these queries, then issue a delete command for each one found.
 */
namespace Qualetec.DorlaBex.Repository.Prevalence
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Bamboo.Prevalence;
    using Qualetec.DorlaBex.Model;
    using Qualetec.DorlaBex.Repository.Contract;
    using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;
    using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Queries;
    using Qualetec.DorlaBex.Service.Common.Request;
    using Qualetec.DorlaBex.Domain.DomainObjects;

    public class SessionRepository : PrevalenceRepository<IApplicationSession>, ISessionRepository
    {
        public SessionRepository(PrevalenceEngine context)
            : base(context)
        {
        }

        protected override ICommand CreateInsertCommand(IApplicationSession obj)
        {
            return new CreateSessionCommand(obj);
        }

        protected override ICommand CreateUpdateCommand(IApplicationSession obj)
        {
            throw new NotImplementedException();
        }

        protected override ICommand CreateDeleteCommand(IApplicationSession obj)
        {
            return new CreateSessionDeleteCommand(obj);
        }

        public override System.Linq.IQueryable<IApplicationSession> Find()
        {
            return QualetecContext.ApplicationSessions.AsQueryable();
        }

        /// <summary>
        /// The caller supplies the session id and gets the same value back, so it is known before
        /// the insert.
        /// </summary>
        public Guid CreateSession(Guid userId, Guid sessionId, int sessionTypeId, string sessionLocation)
        {
            ApplicationSession session = new ApplicationSession
            {
                SessionLocation = sessionLocation,
                Id = sessionId,
                UserId = userId,
                SessionType = sessionTypeId,
                CreatedDate = DateTime.Now
            };

            // The creation time set above is local time from DateTime.Now.
            this.ExecuteInsert(session);

            return sessionId;
        }

        public bool HasSession(Guid userId, int sessionType)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Releasing an id that matches no session does nothing; otherwise the session is looked up
        /// again and its record deleted.
        /// </summary>
        public void ReleaseSession(ReleaseSessionRequest request)
        {
            var session = GetSession(request.SessionId);
            if (session != null)
            {
                this.ExecuteDelete(GetSession(request.SessionId));
            }
        }

        public void ReleaseAllSessions(Guid userId, int sessionType)
        {
            // Issues one delete per record for every session that GetSessions returns for the
            // user.
            var sessions = this.GetSessions(userId);

            foreach (var item in sessions)
            {
                this.ExecuteDelete(item);
            }
        }

        public void ReleaseAllSessions(Guid userId)
        {
            this.ReleaseAllSessions(userId, -1);
        }

        public IApplicationSession GetSession(Guid sessionId)
        {
            // Returns null when no session has the id, since only the first matching record is
            // taken.
            return this.ExecuteQuery(new getSession(sessionId)).Records.FirstOrDefault();
        }

        public IList<IApplicationSession> GetSessions(Guid userId)
        {
            // ToList runs the query at once, so the returned list does not follow later inserts or
            // deletes.
            return this.ExecuteQuery(new getSessions(userId)).Records.ToList();
        }

        /// <summary>
        /// Passes null to the base, then sets Query from the session id, so the criteria are in
        /// place before Execute runs.
        /// </summary>
        private class getSession : QueryCommand<IApplicationSession>
        {
            public getSession(Guid sessionId)
                :base(null)
            {
                this.Query = this.BuildQuery(sessionId);
            }

            private System.Linq.Dynamic.Query BuildQuery(Guid sessionId)
            {
                System.Linq.Dynamic.Query query = new System.Linq.Dynamic.Query();
                // An empty session id adds no criterion, leaving the query unfiltered.
                if (sessionId != Guid.Empty)
                {
                    query.AddQuery(new System.Linq.Dynamic.TheCriteria<Guid>(System.Linq.Dynamic.Operator.Equal) { Field = "Id", Value = sessionId });
                }

                return query;
            }

            protected override System.Linq.IQueryable<IApplicationSession> Find()
            {
                return QualetecSystem.ApplicationSessions.AsQueryable();
            }

            public override object Execute(object system)
            {
                // The base result is returned as a QueryResult of sessions, or null if it is of
                // another type.
                return base.Execute(system) as Domain.QueryResult<IApplicationSession>;
            }
        }

        private class getSessions : QueryCommand<IApplicationSession>
        {
            public getSessions(Guid userId)
                :base(null)
            {
                this.Query = this.BuildQuery(userId);
            }

            private System.Linq.Dynamic.Query BuildQuery(Guid userId)
            {
                System.Linq.Dynamic.Query query = new System.Linq.Dynamic.Query();
                // An empty user id adds no criterion, leaving the joined set unfiltered.
                if (userId != Guid.Empty)
                {
                    query.AddQuery(new System.Linq.Dynamic.TheCriteria<Guid>(System.Linq.Dynamic.Operator.Equal) { Field = "UserId", Value = userId });
                }

                return query;
            }

            protected override System.Linq.IQueryable<IApplicationSession> Find()
            {
                // The inner join drops any session whose UserId has no credential record. Each row
                // is a new ApplicationSession copied from the stored one, with UserFullName set to
                // first and last name joined by one space.
                var sessions = (from s in QualetecSystem.ApplicationSessions
                                join u in QualetecSystem.UserCredentials on s.UserId equals u.Id
                                select new ApplicationSession
                                {
                                    CreatedBy = s.CreatedBy,
                                    CreatedDate = s.CreatedDate,
                                    Id = s.Id,
                                    SessionLocation = s.SessionLocation,
                                    SessionType = s.SessionType,
                                    StartSession = s.StartSession,
                                    UpdatedBy = s.UpdatedBy,
                                    UpdatedDate = s.UpdatedDate,
                                    UserFullName = string.Format("{0} {1}", u.FirstName, u.LastName),
                                    UserId = s.UserId
                                });

                return sessions.AsQueryable();
            }

            public override object Execute(object system)
            {
                return base.Execute(system) as Domain.QueryResult<IApplicationSession>;
            }
        }
    }
}
