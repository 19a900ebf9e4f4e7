/*
 * Declares the two preference-value operations, find and update, each taking one request and
 * returning its matching response.
 */
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Business.Contract
{
    public interface IPreferenceValueBusiness
    {
        FindPreferenceValueResponse FindPreferenceValue(FindPreferenceValueRequest request);
        UpdatePreferenceValueResponse UpdatePreferenceValue(UpdatePreferenceValueRequest request);
    }
}
