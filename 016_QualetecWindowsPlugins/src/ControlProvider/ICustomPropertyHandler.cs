namespace Qualetec.Windows.Plugins.ControlProvider
{
    /// <summary>
    /// Answers named values a plugin or a command asks of a form (e.g. "ObjectId").
    /// </summary>
    public interface ICustomPropertyHandler
    {
        object CustomProperty(string propertyName);
    }
}
