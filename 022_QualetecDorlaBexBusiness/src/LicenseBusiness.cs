/*
 * Works through the repository layer. A search is handed straight to LicenseRepository and its
 * records are turned into a DTO array. An import swaps the whole stored set inside one UnitOfWork.
 */
using System;
using System.Linq;
using Qualetec.DorlaBex.Business.Contract;
using Qualetec.DorlaBex.DomainConverter;
using Qualetec.DorlaBex.Repository;
using Qualetec.DorlaBex.Repository.Loader;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using TordeMex;

namespace Qualetec.DorlaBex.Business
{
    /// <summary>
    /// Stores and returns the imported licences. No licence-key scheme stands in the code,
    /// so no key can be verified and validation refuses every licence.
    /// </summary>
    public class LicenseBusiness : ILicenseBusiness
    {
        public FindLicenseResponse FindLicense(FindLicenseRequest request)
        {
            // The request goes to the repository unchanged. Success is true even when no licence
            // matches, and the array is then empty.
            var qr = Repositories.LicenseRepository.FindLicense(request);
            return new FindLicenseResponse()
            {
                Success = true,
                Licenses = qr.Records.ConvertLicenses().ToArray()
            };
        }

        public ImportLicenseResponse ImportLicense(ImportLicenseRequest request)
        {
            // A null request, a null list and an empty list all throw, so an empty import can
            // never clear the stored licences.
            if (request == null || request.Licenses == null || !request.Licenses.Any())
            {
                throw new ArgumentNullException("Licenses");
            }

            using (var unit = new UnitOfWork())
            {
                var repository = Repositories.LicenseRepository;
                // Every stored licence is marked for removal, so an import replaces the set rather
                // than merging into it.
                foreach (var existing in repository.Find().ToList())
                {
                    unit.RegisterRemoved(existing, repository);
                }

                foreach (var license in request.Licenses)
                {
                    var licenseDbRec = new Domain.DomainObjects.License();
                    Service.Common.Helper.Convert(license, licenseDbRec);
                    unit.RegisterNew(licenseDbRec, repository);
                }
                // Removals and additions are applied together here. If Commit throws, no success
                // response is returned.
                unit.Commit();
            }

            return new ImportLicenseResponse() { Success = true };
        }

        public ValidateLicenseResponse ValidateLicense(ValidateLicenseRequest request)
        {
            return new ValidateLicenseResponse()
            {
                Success = false,
                ValidationType = LicenseValidationType.Invalid,
                Message = "The license key could not be verified."
            };
        }
    }
}
