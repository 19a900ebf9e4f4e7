/*
 * An invoice numbering settings component holds a prefix, a suffix, a format and a start number,
 * raises DataChanged, and takes a Sample string it cannot return.
 */
using System;
using Qualetec.Windows.Common.Plugins;

namespace Qualetec.Windows.View.Preference {
    using System.ComponentModel;

    public interface IInvoicePreferenceSettingControl : IPreferenceSettingControl, IComponent {
        event EventHandler DataChanged;
        String InvoicePrefix { get; set; }
        String InvoiceSuffix { get; set; }
        Int32 InvoiceNumberFormat { get; set; }
        Int32 InvoiceNumberStartFrom { get; set; }
        String Sample { set; }
    }
}
