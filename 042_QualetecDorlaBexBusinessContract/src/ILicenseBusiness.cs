/*
 * Declares the license operations of the business layer: finding, importing and validating a
 * license, each taking one request object and returning its matching response.
 */
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Business.Contract
{
    public interface ILicenseBusiness
    {
        FindLicenseResponse FindLicense(FindLicenseRequest request);
        ImportLicenseResponse ImportLicense(ImportLicenseRequest request);
        ValidateLicenseResponse ValidateLicense(ValidateLicenseRequest request);
    }
}
