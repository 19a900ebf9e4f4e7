/*
 * Declares a CheckedChangedHandler delegate that takes a selected flag, and two SMS provider
 * contracts with their own credentials: an API key and secret, or a user name, password and API.
 */
namespace Qualetec.Windows.View.Preference
{
    public delegate void CheckedChangedHandler(bool selected);



    public interface IBurstNZSMSProviderControl : ISMSProviderControl
    {
        string ApiKey { get; set; }
        string ApiSecret { get; set; }
    }

    public interface IClickatellSmsProviderControl : ISMSProviderControl
    {
        string UserName { get; set; }
        string Password { get; set; }
        string API { get; set; }
    }
}
