/*
 * Declares the session repository contract, which adds session creation, release and retrieval to
 * the usual IQueryable root.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Contract
{
    public interface ISessionRepository : IUnitOfWorkRepository
    {
        IQueryable<IApplicationSession> Find();
        /// <summary>
        /// Takes the caller's sessionId as input and also returns a Guid.
        /// </summary>
        Guid CreateSession(Guid userId, Guid sessionId, int sessionTypeId, string sessionLocation);
        void ReleaseSession(ReleaseSessionRequest request);
        /// <summary>
        /// Overload that limits the release to one session type; the overload below takes no type.
        /// </summary>
        void ReleaseAllSessions(Guid userId, int sessionType);
        void ReleaseAllSessions(Guid userId);
        IApplicationSession GetSession(Guid sessionId);
        /// <summary>
        /// Returns an IList, so results are materialised rather than left as a deferred query.
        /// </summary>
        IList<IApplicationSession> GetSessions(Guid userId);
    }
}
