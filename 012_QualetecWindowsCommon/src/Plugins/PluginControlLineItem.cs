namespace Qualetec.Windows.Common.PluginControl
{
    /// <summary>
    /// Names of the tab controls on the line-item screens that plug-ins add pages to.
    /// </summary>
    public static class LineItem
    {
        public const string TabProducts = "tabProducts";
    }
}
