/*
 * Specializes TemplateTranslator without adding behavior; the constructor passes the
 * TranslatorInfo straight to the base class.
 */
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Translators;

namespace Qualetec.DorlaBex.Business.Translators
{
    public class CompanyTemplateTranslator : TemplateTranslator
    {
        public CompanyTemplateTranslator(TranslatorInfo info) : base(info)
        {
        }
    }
}
