/*
 * The SMS preference control holds an enabled flag, a provider number, an optional template id and
 * a settable provider control. It raises change and Disposed events and takes write-only
 * edit-permission flags.
 */
using System;
using Qualetec.Windows.Common.Plugins;

namespace Qualetec.Windows.View.Preference {
    public interface ISMSPreferenceSettingControl : IPreferenceSettingControl {
        event EventHandler SmsEnabledChanged;
        event EventHandler SmsProviderChanged;
        event EventHandler Disposed;
        bool SmsEnabled { get; set; }
        int SmsProvider { get; set; }
        System.Guid? SmsTemplateId { get; set; }
        ISMSProviderControl ProviderControl { get; set; }
        bool AllowEditSmsTemplate { set; }
        bool AllowEditSmsProvider { set; }
    }
}
