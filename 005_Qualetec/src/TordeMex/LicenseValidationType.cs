/*
 * Outcomes of a license check, with Valid at zero. Later names reuse earlier values:
 * LicenseInvalid equals Invalid, and UnknownWrongLicense equals NoLicenseFound.
 */
namespace TordeMex
{
    public enum LicenseValidationType
    {
        Valid = 0,

        Invalid = 1,

        Expired = 2,

        Exeeced = 3,
        
        Warning =4,

        ServiceUpdating = 5,

        AlreadyLoggedIn =6,
        LicenseInvalid = Invalid, LicenseUserLimitexceeded = Exeeced, AnotherSessionIsActive = AlreadyLoggedIn,
        NoLicenseFound = 7, UnknownWrongLicense = NoLicenseFound,
        ApplicationDisabled = 8
    }

}
