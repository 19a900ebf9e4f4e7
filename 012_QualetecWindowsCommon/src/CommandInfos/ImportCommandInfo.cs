using System;
using Qualetec.Windows.CommandInfos;

namespace Qualetec.Windows.Common.CommandInfos
{
    public class ImportCommandInfo : CommandInfo
    {
        /// <summary>The import record type (CustomerImportRecord when null).</summary>
        public Type RecordType { get; set; }
    }
}
