/*
 * Extends CommandInfo with a culture name for a GST command.
 */
using Qualetec.Windows.CommandInfos;

namespace Qualetec.Windows.Common.CommandInfos
{
    public class GSTCommandInfo : CommandInfo
    {
        public string CultureName { get; set; }
    }
}
