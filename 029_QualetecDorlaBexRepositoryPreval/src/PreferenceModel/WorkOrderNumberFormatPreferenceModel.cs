/*
 * Takes a fixed snapshot of the work order number format from the preferences held by the system.
 * The constructor picks the work-order-format preference, indexes its values by description, and
 * Init fills the four properties from the WorkOrder-prefixed keys. The values are read once at
 * construction, so a model built before a preference edit keeps the old settings.
 */
namespace Qualetec.DorlaBex.Repository.Prevalence.PreferenceModel
{
    #region NameSpaces

    using System.Linq;
    using Qualetec.DorlaBex.Domain.Collections;
    using Qualetec.DorlaBex.Model;

    #endregion

    internal class WorkOrderNumberFormatPreferenceModel : INumberFormatPreferenceModel
    {
        public WorkOrderNumberFormatPreferenceModel(DorlaBexSystem theSystem)
        {
            // First throws InvalidOperationException when no work-order-format preference exists.
            var preference = theSystem.Preferences.First(p => p.PreferenceType == (int)(PreferenceTypes.WorkOrderNumberFormat));
            var preferenceValues = theSystem.PreferenceValues.Where(x => x.PreferenceId == preference.Id);
            // ToDictionary throws ArgumentException on a repeated description among this
            // preference's values.
            Init(preferenceValues.ToDictionary(x => x.PreferenceDescription));
        }

        private void Init(System.Collections.Generic.Dictionary<string, IPreferenceValue> dictionary)
        {
            this.Prefix = dictionary["WorkOrderPrefix"].Value.ToString();
            this.Suffix = dictionary["WorkOrderSuffix"].Value.ToString();
            // The format and start values must be stored as ints for these casts to succeed.
            this.Format = (int)dictionary["WorkOrderNumberFormat"].Value;
            this.NumberStartFrom = (int)dictionary["WorkOrderNumberStartFrom"].Value;
        }

        public int Format { get; private set; }

        public int NumberStartFrom { get; private set; }

        public string Prefix { get; private set; }

        public string Suffix { get; private set; }
    }
}
