namespace Qualetec.Windows.Common
{
    /// <summary>
    /// One field of an import: the record property it fills (AvailableFieldName), the column of
    /// the imported file mapped to it (MappedFieldName), whether a value is required, and whether
    /// text is stored in lower case.
    /// </summary>
    public class ImportField
    {
        public string AvailableFieldName { get; set; }

        public string MappedFieldName { get; set; }

        public bool Required { get; set; }

        public bool ToLowerCase { get; set; }
    }
}
