/*
 * Stores a Key with NextNumber, Prefix, Suffix and Length as plain values; nothing here advances
 * NextNumber or builds a number from them.
 */
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
	[DataContract]
	public class NumberSetting : DataTransferObject
	{
		[DataMember]
		public string Key { get; set; }

		[DataMember]
		public int NextNumber { get; set; }

		[DataMember]
		public string Prefix { get; set; }

		[DataMember]
		public string Suffix { get; set; }

		[DataMember]
		public int Length { get; set; }
	}
}
