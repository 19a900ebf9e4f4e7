namespace Qualetec.Windows.Common.CommandInfos
{
    /// <summary>
    /// The kind of document template a CommandTemplateInfo names (TemplateManager: 1 quote,
    /// 2 work order, otherwise invoice).
    /// </summary>
    public enum TemplateType
    {
        Quote = 1,
        WorkOrder = 2,
        Invoice = 3
    }
}
