/*
 * Carries an e-mail command's To and Cc addressees, an optional record id, key-value parameters
 * and the translator type for its template; EmailContactCommandInfo derives from it.
 */
using System;
using Qualetec.DorlaBex.Service.Common.Translators;
using Qualetec.Windows.CommandInfos;

namespace Qualetec.Windows.Common.CommandInfos
{
    public class EmailCommandInfo : CommandInfo
    {
        public string MailTo { get; set; }
        public string MailCc { get; set; }
        public Guid? ObjectId { get; set; }
        public KeyValue<string, string>[] Params { get; set; }
        public TordeMex.TranslatorType TemplateTranslator { get; set; }
    }
}
