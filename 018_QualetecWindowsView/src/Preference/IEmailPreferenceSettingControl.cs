/*
 * Declares the email preference control, which holds SMTP connection values, the sender address
 * and an optional default template. It raises events when SMTP use or authentication is toggled
 * and when a signature is requested. Write-only AllowEdit flags let a caller enable or lock
 * individual fields.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Common.Plugins;
using Qualetec.Windows.Controls;

namespace Qualetec.Windows.View.Preference {
    public interface IEmailPreferenceSettingControl : IPreferenceSettingControl {
        event CheckedChangedHandler UseSmtpChanged;
        event CheckedChangedHandler RequireAuthChanged;
        event EventHandler CreateOrModifySignature;

        Boolean UseSmtp { get; set; }
        String SmtpMailHost { get; set; }
        Int32 SmtpPort { get; set; }
        Boolean EnableSSL { get; set; }
        Boolean ServerRequireAuth { get; set; }
        String UserName { get; set; }
        String Password { get; set; }
        String EmailFrom { get; set; }
        Guid? DefaultEmailTemplateId { get; set; }

        Boolean AllowEditUserName { set; }
        Boolean AllowEditPassword { set; }
        Boolean AllowEditSmtpHost { set; }
        /// <summary>
        /// Unlike the other AllowEdit flags, this one also has a getter, so a caller can ask
        /// whether authentication is currently editable.
        /// </summary>
        Boolean AllowEditAuth { get; set; }
        Boolean AllowEditSSL { set; }
        Boolean AllowEditPort { set; }
    }
}
