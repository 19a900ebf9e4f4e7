/*
 * Converts preference values in parallel through ConvertPreferenceValue, with AsOrdered keeping
 * results in input order; the work waits until the result is enumerated.
 */
namespace Qualetec.DorlaBex.DomainConverter
{
    using System.Collections.Generic;
    using System.Linq;

    using Qualetec.DorlaBex.Model;
    using Qualetec.DorlaBex.Service.Common.DTO;

    public class PreferenceValuesConverter : IConverter<IEnumerable<IPreferenceValue>, IEnumerable<PreferenceValue>>
    {
        public IEnumerable<PreferenceValue> Convert(IEnumerable<IPreferenceValue> source)
        {
            return source.AsParallel().AsOrdered().Select(pv => pv.ConvertPreferenceValue());
        }
    }
}
