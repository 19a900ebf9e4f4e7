/*
 * Lazily maps domain GST codes to DTO GstCode values by calling each item's ConvertGst extension
 * when the result is enumerated.
 */
namespace Qualetec.DorlaBex.DomainConverter
{
    using System.Collections.Generic;
    using System.Linq;

    using Qualetec.DorlaBex.Service.Common.DTO;

    public class GstsConverter : IConverter<IEnumerable<Model.IGstCode>, IEnumerable<GstCode>>
    {
        public IEnumerable<GstCode> Convert(IEnumerable<Model.IGstCode> source)
        {
            return source.Select(gst => gst.ConvertGst());
        }
    }
}
