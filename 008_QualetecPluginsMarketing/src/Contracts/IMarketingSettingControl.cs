/*
 * A package's settings control: call Setup first, then values go in and out as one string.
 */
namespace Qualetec.Plugins.Marketing.Contracts
{
    public interface IMarketingSettingControl
    {
        void Setup();

        void SetValues(string value);

        string GetValues();
    }
}
