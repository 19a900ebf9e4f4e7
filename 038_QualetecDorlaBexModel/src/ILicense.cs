/*
 * Declares a license: company name, int type, number of units, expiry date, key string and a
 * SuppotOlderPlatform flag.
 */
using System;

namespace Qualetec.DorlaBex.Model
{
    public interface ILicense : IDomainObject
    {
        string CompanyName { get; set; }
        int LicenseType { get; set; }
        int NumberOfUnit { get; set; }
        DateTime ExpiryDate { get; set; }
        string LicenseKey { get; set; }
        bool SuppotOlderPlatform { get; set; }
    }
}
