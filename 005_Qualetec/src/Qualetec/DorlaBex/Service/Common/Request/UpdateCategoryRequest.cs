/*
 * Carries an array of ItemCategory objects to update.
 */
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class UpdateCategoryRequest : RequestBase
    {
        [DataMember]
        public ItemCategory[] Categories { get; set; }
    }
}
