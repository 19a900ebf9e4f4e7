/*
 * Holds preference-type int constants and, separately, a PreferenceTypes enum for three
 * number-format preferences.
 */
namespace Qualetec.DorlaBex.Model
{
    // IPreference.PreferenceType values, numbered as TordeMex.PreferenceType (System = Company).
    public static class PreferenceType
    {
        public const int System = 1;
        public const int Customer = 4;
        public const int NZTAService = 8;
    }

    /// <summary>
    /// A separate enum from the constants class; its values 12 to 14 share no value with the
    /// constants 1, 4 and 8.
    /// </summary>
    public enum PreferenceTypes
    {
        InvoiceNumberFormat = 12,
        WorkOrderNumberFormat = 13,
        QuoteNumberFormat = 14
    }
}
