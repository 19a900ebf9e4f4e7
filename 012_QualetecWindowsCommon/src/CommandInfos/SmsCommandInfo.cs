using System;
using Qualetec.Windows.CommandInfos;

namespace Qualetec.Windows.Common.CommandInfos
{
    public class SmsCommandInfo : CommandInfo
    {
        public string To { get; set; }
        public Guid? ObjectId { get; set; }
        public TordeMex.TranslatorType TemplateTranslator { get; set; }
    }
}
