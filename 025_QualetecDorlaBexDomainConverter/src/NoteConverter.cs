namespace Qualetec.DorlaBex.DomainConverter
{
    using Qualetec.DorlaBex.Model;
    using Qualetec.DorlaBex.Service.Common.DTO;

    /// <summary>
    ///     Converts a Note domain object to corresponding dto note
    /// </summary>
    public class NoteConverter : IConverter<INote, Note>
    {
        public Note Convert(INote source)
        {
            if (source == null)
            {
                return null;
            }

            var ret = new Note();
            Service.Common.Helper.Convert(source, ret);
            return ret;
        }
    }
}
