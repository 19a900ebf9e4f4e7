/*
 * Declares a GST code: its code text and description, an int type, a decimal rate, a flag for the
 * GST return, and two non-null account Guids for tax collected and tax paid.
 */
using System;

namespace Qualetec.DorlaBex.Model
{
    public interface IGstCode : IDomainObject
    {
        string Code { get; set; }
        string Description { get; set; }
        int GstType { get; set; }
        decimal Rate { get; set; }
        bool ReportOnGstReturn { get; set; }
        Guid TaxCollectedAccountId { get; set; }
        Guid TaxPaidAccountId { get; set; }
    }
}
