/*
 * Command info for a model, carrying the id of its make.
 */
using System;

namespace Qualetec.Windows.Common.CommandInfos
{
    public class ModelCommandInfo : Qualetec.Windows.CommandInfos.CommandInfo
    {
        public Guid MakeId { get; set; }
    }
}
