/*
 * A work order numbering settings component holds a prefix, a suffix, a format and a start number,
 * raises DataChanged, and takes a Sample string it cannot return.
 */
using System;
using System.ComponentModel;
using Qualetec.Windows.Common.Plugins;

namespace Qualetec.Windows.View.Preference {
    public interface IWorkOrderPreferenceSettingControl : IPreferenceSettingControl, IComponent {
        event EventHandler DataChanged;
        String WorkOrderPrefix { get; set; }
        String WorkOrderSuffix { get; set; }
        Int32 WorkOrderNumberFormat { get; set; }
        Int32 WorkOrderNumberStartFrom { get; set; }
        String Sample { set; }
    }
}
