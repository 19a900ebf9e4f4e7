/*
 * Checks that a service request carries a usable session and returns the session the repository
 * resolves for its SessionId. Guard checks on the request run first, then the lookup, then a null
 * check.
 */
namespace Qualetec.DorlaBex.Business
{
    using System;
    using Qualetec.DorlaBex.Model;
    using Qualetec.DorlaBex.Repository.Loader;
    using Qualetec.DorlaBex.Service.Common;
    using Qualetec.DorlaBex.Service.Common.Request;


    public static class SessionHelper
    {
        /// <summary>
        /// Extension on RequestBase that throws InvalidOperationException when no session is found,
        /// so session is non-null on a normal return.
        /// </summary>
        public static void ValidateSession(this RequestBase request, out IApplicationSession session)
        {
            CheckRequestParameter(request);
            GetSession(request, out session);
            if (session == null)
            {
                throw new InvalidOperationException("Invalid session");
            }
        }

        private static void GetSession(RequestBase request, out IApplicationSession session)
        {
            session = null;
            session = Repositories.SessionRepository.GetSession(request.SessionId);
        }

        private static void CheckRequestParameter(RequestBase request)
        {
            Assertion.AssertParameterNotNull("request", request);
            // Rejects Guid.Empty so an unset id never reaches the session lookup.
            Assertion.AssertParameter("SessionId", "SessionId must be set", request.SessionId != Guid.Empty);
        }
    }
}
