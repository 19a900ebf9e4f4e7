/*
 * One SMS provider's settings: a read-only name, a readable and writable setting value, and a
 * write-only container.
 */
namespace Qualetec.Windows.View.Preference {
    public interface ISMSProviderControl {
        string SMSProviderName { get; }
        string SMSSettingValue { get; set; }
        ISMSPreferenceSettingControl SmsContainer { set; }
    }
}
