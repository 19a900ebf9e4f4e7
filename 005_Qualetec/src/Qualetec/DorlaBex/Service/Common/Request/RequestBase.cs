/*
 * Abstract root of every request in this set. Its single data member, SessionId, is serialized as
 * part of each derived contract.
 */
using System;
using System.Runtime.Serialization;
namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract] 
    public abstract class RequestBase 
    {
        #region Constructor
        protected RequestBase()
        {
        }
        #endregion

        [DataMember] 
        public Guid SessionId { get; set; }
    }
}
