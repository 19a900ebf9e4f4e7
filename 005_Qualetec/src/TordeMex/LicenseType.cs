/*
 * License tiers; Desktop is another name for Standard, value 1.
 */
namespace TordeMex
{
    public enum LicenseType
    {
        Demo = 0,

        Standard = 1,

        Professional = 2,
        Desktop = Standard
    }
}
