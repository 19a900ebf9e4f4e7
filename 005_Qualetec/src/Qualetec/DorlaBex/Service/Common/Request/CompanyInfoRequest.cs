/*
 * Adds no data members of its own beyond those inherited from RequestBase.
 */
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request {

    [DataContract]
    public class CompanyInfoRequest : RequestBase
    {
    }
}
