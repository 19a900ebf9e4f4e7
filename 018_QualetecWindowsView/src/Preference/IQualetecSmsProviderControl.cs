/*
 * An SMS provider control that adds one API string setting.
 */
namespace Qualetec.Windows.View.Preference {
    public interface IQualetecSmsProviderControl : ISMSProviderControl {
        string API { get; set; }
    }
}
