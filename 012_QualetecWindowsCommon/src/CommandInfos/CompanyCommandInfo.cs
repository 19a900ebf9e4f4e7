/*
 * Extends CommandInfo with an optional Validate flag; null leaves it unset.
 */
using Qualetec.Windows.CommandInfos;

namespace Qualetec.Windows.Common.CommandInfos
{
    public class CompanyCommandInfo : CommandInfo
    {
        public bool? Validate { get; set; }
    }
}
