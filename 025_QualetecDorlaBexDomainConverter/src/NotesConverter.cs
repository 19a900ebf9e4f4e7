/*
 * Converts notes with PLINQ: items go through ConverNote in parallel, while AsOrdered keeps the
 * output in the same order as the input.
 */
namespace Qualetec.DorlaBex.DomainConverter
{
    using System.Collections.Generic;
    using System.Linq;

    using Qualetec.DorlaBex.Model;
    using Qualetec.DorlaBex.Service.Common.DTO;

    public class NotesConverter : IConverter<IEnumerable<INote>, IEnumerable<Note>>
    {
        public IEnumerable<Note> Convert(IEnumerable<INote> source)
        {
            return source.AsParallel().AsOrdered().Select(n => n.ConverNote());
        }
    }
}
