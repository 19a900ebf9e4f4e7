using System;

namespace Qualetec.DorlaBex.Proxy.WebProxy
{
    public interface ISession
    {
        /// <summary>
        /// Sets User's Session Id
        /// </summary>
        Guid UserSessionId { set; }
    }
}
