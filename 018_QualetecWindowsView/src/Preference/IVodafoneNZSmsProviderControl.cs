/*
 * An SMS provider control that adds user name and password settings.
 */
namespace Qualetec.Windows.View.Preference {
    public interface IVodafoneNZSmsProviderControl : ISMSProviderControl {
        string UserName { get; set; }
        string Password { get; set; }
    }
}
