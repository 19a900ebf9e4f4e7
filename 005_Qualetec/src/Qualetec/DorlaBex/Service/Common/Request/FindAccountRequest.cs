/*
 * Holds account lookup criteria: an account id, an account number and an account name, each sent
 * as its own data member.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class FindAccountRequest :RequestBase 
    {

        [DataMember]
        public Guid AccountId { get; set; }


        [DataMember]
        public String AccountNumber { get; set; }

        [DataMember]
        public String AccountName { get; set; }


    }
}
