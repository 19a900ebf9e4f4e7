namespace Qualetec.Windows.Common.CommandInfos
{
    /// <summary>
    /// Enum defines file import type
    /// </summary>
    public enum ImportType
    {
        Customer,
        Invoice,
        Vehicle
    }
}
