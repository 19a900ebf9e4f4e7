/*
 * Extends CommandInfo with a customer's name for a customer command.
 */
using Qualetec.Windows.CommandInfos;

namespace Qualetec.Windows.Common.CommandInfos
{
    public class CustomerCommandInfo : CommandInfo
    {
        public string CustomerName { get; set; }
    }
}
