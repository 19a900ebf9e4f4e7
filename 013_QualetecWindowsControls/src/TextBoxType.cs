/// <summary>
/// What a QualetecTextBox accepts and how it formats it. General (also named Normal, Text and
/// Alphanumeric) takes any text; Numeric is the Integer behaviour.
/// </summary>
public enum TextBoxType
{
    General = 0,
    Normal = General,
    Text = General,
    Alphanumeric = General,
    Integer,
    Numeric = Integer,
    Currency,
    Percentage,
    Email,
    Url,
    Phone
}
