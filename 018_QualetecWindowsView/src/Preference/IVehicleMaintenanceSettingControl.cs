/*
 * Declares the vehicle maintenance reminder settings, with separate service and warrant reminders.
 * Each reminder has an interval and optional SMS and email template ids. The control also holds
 * the delivery channels, a run interval and a flag for when an invoice is created. Change events
 * and write-only Allow flags let a caller react to toggles and lock individual fields.
 */
using System;
using Qualetec.Windows.Common.Plugins;

namespace Qualetec.Windows.View.Preference {

  public interface IVehicleMaintenanceSettingControl : IPreferenceSettingControl {
    event EventHandler ServiceReminderChanged;
    event EventHandler WarrantReminderChanged;
    event EventHandler SendByChanged;
    event EventHandler Disposed;

    Boolean RemindCustomerForService { get; set; }
    Boolean RemindCustomerForWarrant { get; set; }
    Int32 ServiceReminderInterval { get; set; }
    Int32 WarrantReminderInterval { get; set; }
    /// <summary>
    /// The template ids are nullable, so a reminder can have no template selected for a channel.
    /// </summary>
    Guid? ServiceSmsTemplateId { get; set; }
    Guid? WarrantSmsTemplateId { get; set; }
    Guid? ServiceEmailTemplateId { get; set; }
    Guid? WarrantEmailTemplateId { get; set; }

    Boolean SendBySMS { get; set; }
    Boolean SendByEmail { get; set; }
    Int32 RunInterval { get; set; }
    Boolean DisplayVehicleOnInvoiceCreated { get; set; }

    Boolean AllowEditServiceReminder { set; }
    Boolean AllowEditWarrantReminder { set; }
    Boolean AllowSendBy { set; }
    Boolean AllowEditRunInterval { set; }
    Boolean AllowWarrantSmsTemplate { set; }
    Boolean AllowServiceSmsTemplate { set; }
    Boolean AllowWarrantEmailTemplate { set; }
    Boolean AllowServiceEmailTemplate { set; }
  }
}
