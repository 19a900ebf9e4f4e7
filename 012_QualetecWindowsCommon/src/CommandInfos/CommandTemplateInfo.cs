/*
 * Extends CommandInfo with a nullable template kind, numbered as TemplateType, and tab.
 */
using Qualetec.Windows.CommandInfos;

namespace Qualetec.Windows.Common.CommandInfos
{
    public class CommandTemplateInfo : CommandInfo
    {
        public int? TemplateType { get; set; }
        public int? SelectedTab { get; set; }
    }
}
