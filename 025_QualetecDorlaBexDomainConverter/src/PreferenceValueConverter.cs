/*
 * Copies a domain preference value field by field into a new PreferenceValue DTO, and returns null
 * for null input.
 */
namespace Qualetec.DorlaBex.DomainConverter
{
    using Qualetec.DorlaBex.Model;
    using Qualetec.DorlaBex.Service.Common.DTO;

    public class PreferenceValueConverter : IConverter<IPreferenceValue, PreferenceValue>
    {
        public PreferenceValue Convert(IPreferenceValue source)
        {
            if (source == null)
            {
                return null;
            }

            // Only Id, PreferenceDescription, PreferenceId and Value are set here, so any new
            // member has to be added to this initializer.
            return new PreferenceValue
                       {
                           Id = source.Id, 
                           PreferenceDescription = source.PreferenceDescription, 
                           PreferenceId = source.PreferenceId, 
                           Value = source.Value, 
                       };
        }
    }
}
