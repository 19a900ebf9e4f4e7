/*
 * Carries a Key string and an integer AccountType for a balance query.
 */
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract] 
    public class GetApiAccountBalanceRequest : RequestBase
    {
        [DataMember] 
        public string Key { get; set; }
		[DataMember] 
		public int AccountType { get; set; }
    }
}
