using System;

namespace Qualetec.DorlaBex.Service.Common.Exceptions
{
    /// <summary>
    /// Thrown by the client proxy when the server reports that the session has timed out.
    /// </summary>
    public class SessionException : Exception
    {
        public SessionException(string message, Guid sessionId)
            : base(message)
        {
            this.SessionId = sessionId;
        }

        public Guid SessionId { get; private set; }
    }
}
