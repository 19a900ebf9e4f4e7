/*
 * Records one user session: the user's Guid, a location string, a session type number and a
 * numeric start stamp, on top of the DomainObject base. Every setter assigns directly, so nothing
 * here is change-tracked.
 */
using System;
using Qualetec.DorlaBex.Model;
using Bamboo.Prevalence.Attributes;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
    [Serializable]
    public class ApplicationSession : DomainObject, IApplicationSession
    {
        private Guid _userId;
        private String _sessionLocation;
        private int _sessionType;
        private long _startSessionStamp;
        /// <summary>
        /// Because of NonSerialized, a deserialized session comes back with this name set to null.
        /// </summary>
        [NonSerialized]
        private string _userFullName;//no need to persist: just used in ui

        public Guid UserId
        {
            get { return _userId; }
            set{_userId=value;}
        }

        public String SessionLocation
        {
            get { return _sessionLocation; }
            set{_sessionLocation=value;}
        }

        public int SessionType
        {
            get { return _sessionType; }
            set{_sessionType=value;}
        }

        /// <summary>
        /// StartSession reads and writes the _startSessionStamp field; the property name and the
        /// field name differ.
        /// </summary>
        public long StartSession
        {
            get { return _startSessionStamp; }
            set{ _startSessionStamp = value; }
        }

        [PassThroughAttribute]
        public string UserFullName
        {
            get { return _userFullName; }
            set { _userFullName = value; }
        }
    }
}
