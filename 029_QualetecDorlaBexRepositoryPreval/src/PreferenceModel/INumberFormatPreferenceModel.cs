/*
 * A read-only view of the settings that shape a generated document number, implemented by the
 * invoice, quote and work order preference models.
 */
namespace Qualetec.DorlaBex.Repository.Prevalence.PreferenceModel
{
    public interface INumberFormatPreferenceModel
    {
        #region PROPERTIES

        string Prefix { get; } 
        
        string Suffix { get; } 
        
        int Format { get; } 
        
        int NumberStartFrom { get; }

        #endregion
    }
}
