/*
 * Carries an SMS command's recipients as contact summaries, an optional record id and the
 * template's translator type.
 */
using System;
using Qualetec.Windows.CommandInfos;

namespace Qualetec.Windows.Common.CommandInfos
{
    public class SmsCommandInfo : CommandInfo
    {
        public Qualetec.DorlaBex.Service.Common.DTO.ContactSummary[] To { get; set; }
        public Guid? ObjectId { get; set; }
        public TordeMex.TranslatorType TemplateTranslator { get; set; }
    }
}
