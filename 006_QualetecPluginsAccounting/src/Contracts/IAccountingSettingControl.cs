/*
 * Settings control contract whose values are loaded and read back as one string.
 */
namespace Qualetec.Plugins.Accounting.Contracts
{
    public interface IAccountingSettingControl
    {
        void Setup();

        void SetValues(string value);

        string GetValues();
    }
}
