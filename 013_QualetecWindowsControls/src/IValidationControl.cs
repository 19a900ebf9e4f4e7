namespace Qualetec.Windows.Controls
{
    /// <summary>
    /// An input control that carries its own required-field check.
    /// </summary>
    public interface IValidationControl
    {
        bool RequiredField { get; set; }

        string ValidationMessage { get; set; }

        string ValidationContainerName { get; set; }
    }
}
