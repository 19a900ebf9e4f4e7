namespace Qualetec.Windows.Plugins.Interfaces
{
    /// <summary>
    /// Ribbon buttons a plugin adds to the group RibbonGroupName of the ribbon tab RibbonTabName.
    /// </summary>
    public interface IPluginRibbonBar : IPluginElement
    {
        string RibbonTabName { get; set; }

        string RibbonGroupName { get; set; }

        PluginItems RibbonElements { get; }
    }
}
