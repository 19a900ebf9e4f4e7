/*
 * A quote numbering settings component holds a prefix, a suffix, a format and a start number,
 * raises DataChanged, and takes a Sample string it cannot return.
 */
using System;
using Qualetec.Windows.Common.Plugins;

namespace Qualetec.Windows.View.Preference {
    using System.ComponentModel;

    public interface IQuotePreferenceSettingControl : IPreferenceSettingControl, IComponent {
        event EventHandler DataChanged;
        String QuotePrefix { get; set; }
        String QuoteSuffix { get; set; }
        Int32 QuoteNumberFormat { get; set; }
        Int32 QuoteNumberStartFrom { get; set; }
        String Sample { set; }
    }
}
