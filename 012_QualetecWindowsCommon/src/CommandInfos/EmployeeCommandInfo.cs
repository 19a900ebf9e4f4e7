/*
 * Adds nothing to CommandInfo, so only its type sets it apart.
 */
using Qualetec.Windows.CommandInfos;

namespace Qualetec.Windows.Common.CommandInfos
{
    public class EmployeeCommandInfo : CommandInfo
    {
    }
}
