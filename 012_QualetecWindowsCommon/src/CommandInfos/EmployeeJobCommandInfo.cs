/*
 * Extends CommandInfo with the id of the employee's job.
 */
using System;
using Qualetec.Windows.CommandInfos;

namespace Qualetec.Windows.Common.CommandInfos
{
    public class EmployeeJobCommandInfo : CommandInfo
    {
        public Guid JobId { get; set; }
    }
}
