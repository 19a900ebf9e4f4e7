/*
 * Carries an array of customer import records, plus a flag sent with them for existing data.
 */
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class ImportCustomerRequest : RequestBase
    {
        [DataMember]
        public CustomerImportRecord[] CustomerRecords { get; set; }
        [DataMember]
        public bool UpdateExistingDate { get; set; }
    }
}
