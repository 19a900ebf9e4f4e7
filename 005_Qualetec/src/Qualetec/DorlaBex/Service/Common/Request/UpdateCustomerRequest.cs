/*
 * Carries an array of Customer objects to update.
 */
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class UpdateCustomerRequest : RequestBase
    {
        [DataMember]
        public Customer[] Customers { get; set; }
    }
}
