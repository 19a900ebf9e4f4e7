/*
 * Serializable GST code record holding a rate, a return-reporting flag and two account ids
 * (collected and paid) alongside its code and text. Every property is a plain auto-property, so no
 * range or empty-Guid check happens here.
 */
using System;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
    [Serializable]
    public class GstCode : DomainObject, IGstCode
    {
        public string Code
        {
            get;
            set;
        }

        public string Description
        {
            get;
            set;
        }

        public int GstType
        {
            get;
            set;
        }

        public decimal Rate
        {
            get;
            set;
        }

        public bool ReportOnGstReturn
        {
            get;
            set;
        }

        public Guid TaxCollectedAccountId
        {
            get;
            set;
        }

        public Guid TaxPaidAccountId
        {
            get;
            set;
        }
    }
}
