/*
 * Declares an empty class with no members or behavior.
 */
using Qualetec.DorlaBex.Repository.Loader;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Validation;

namespace Qualetec.DorlaBex.Business.Validations
{
    public class EnsureValidSession
    {
    }
}
