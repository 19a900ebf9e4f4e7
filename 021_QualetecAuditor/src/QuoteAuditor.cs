/*
 * Turns quote changes into audit messages, using the same add, modify and delete dispatch as the
 * other auditors here. The DataRowState picks a private method, which builds text and hands it
 * with entity type and id pairs to the inherited Audit overload. Modified quotes yield one message
 * per recognised member name, worded from the quote's current values and looked up through
 * AuditorHelper.
 */
using Qualetec.Auditor.Contract;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common;
using System;
using System.Collections.Generic;
using System.Data;

namespace Qualetec.Auditor
{
    public class QuoteAuditor : Auditor, IQuoteAuditor
    {
        public override void Audit(IAuditable obj, DataRowState state, List<IModifiedMemberInfo> modifiedMembers, DorlaBex.Model.IApplicationSession session)
        {
            // Null when obj is not an IQuote, which every branch then dereferences.
            IQuote quote = obj as IQuote;

            // States other than Added, Modified and Deleted fall through with nothing logged.
            switch (state)
            {
                case DataRowState.Added:
                    AuditAddQuote(quote, session);
                    break;
                case DataRowState.Modified:
                    AuditModifiedQuote(quote, modifiedMembers, session);
                    break;
                case DataRowState.Deleted:
                    AuditDeleteQuote(quote, session);
                    break;
            }
        }

        #region add quote

        private void AuditAddQuote(IQuote quote, IApplicationSession session)
        {
            // Creation is filed twice: under the customer with the quote as the second pair, and
            // under the quote itself. Unlike invoices, there is no work-order entry.
            Audit(session, string.Format("Quote {0} created", quote.QuoteNumber), TordeMex.AuditableType.Customer, quote.CustomerId, TordeMex.AuditableType.Quote, quote.Id);
            Audit(session, string.Format("Quote {0} created", quote.QuoteNumber), TordeMex.AuditableType.Quote, quote.Id, null, null);
        }

        #endregion

        #region edit quote

        private void AuditModifiedQuote(IQuote quote, List<IModifiedMemberInfo> modifiedMembers, IApplicationSession session)
        {
            // The current culture's short date pattern, read once and used for QuoteDate and
            // ExpiryDate.
            var date = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern; 

            // One message per matched member in list order; unmatched names are skipped, and
            // values come from the quote rather than m.CurrentValue.
            foreach (IModifiedMemberInfo m in modifiedMembers)
            {
                if (m.Member.Equals("QuoteDate"))
                {
                    Audit(session, string.Format("Quote date changed to {0}", quote.QuoteDate.ToString(date)), TordeMex.AuditableType.Quote, quote.Id, null, null);
                }
                else if (m.Member.Equals("CustomerId"))
                {
                    Audit(session, string.Format("Customer changed to {0}", AuditorHelper.GetCustomerName(quote.CustomerId)), TordeMex.AuditableType.Quote, quote.Id, null, null);
                }
                else if (m.Member.Equals("ContactId"))
                {
                    Audit(session, string.Format("Contact changed to {0}", AuditorHelper.GetContactName(quote.ContactId)), TordeMex.AuditableType.Quote, quote.Id, null, null);
                }
                else if (m.Member.Equals("VehicleId"))
                {
                    // VehicleId is passed as is, without the GetValueOrDefault used on invoices.
                    Audit(session, string.Format("Vehicle changed to {0}", AuditorHelper.GetVehicle(quote.VehicleId)), TordeMex.AuditableType.Quote, quote.Id, null, null);
                }
                else if (m.Member.Equals("PaymentTermId"))
                {
                    Audit(session, string.Format("Payment term changed to {0}", AuditorHelper.GetPaymentTerm(quote.PaymentTermId)), TordeMex.AuditableType.Quote, quote.Id, null, null);
                }
                else if (m.Member.Equals("ExpiryDate"))
                {
                    Audit(session, string.Format("Expiry date changed to {0}", quote.ExpiryDate.ToString(date)), TordeMex.AuditableType.Quote, quote.Id, null, null);
                }
                else if (m.Member.Equals("InsuranceCompanyId"))
                {
                    Audit(session, string.Format("Insurance company changed to {0}", AuditorHelper.GetInsuranceCompany(quote.InsuranceCompanyId)), TordeMex.AuditableType.Quote, quote.Id, null, null);
                }
                else if (m.Member.Equals("InsurancePolicyNumber"))
                {
                    Audit(session, string.Format("Insurance claim# changed to {0}", quote.InsurancePolicyNumber), TordeMex.AuditableType.Quote, quote.Id, null, null);
                }
                else if (m.Member.Equals("StatusId"))
                {
                    // The numeric StatusId is turned into a QuoteSatus member name by the helper.
                    Audit(session, string.Format("Status changed to {0}", AuditorHelper.GetNameFromEnum<TordeMex.QuoteSatus>(quote.StatusId)), TordeMex.AuditableType.Quote, quote.Id, null, null);
                }
            }
        }

        #endregion

        #region delete quote

        private void AuditDeleteQuote(IQuote quote, IApplicationSession session)
        {
            // Deletion is logged only under the customer with no second pair, so nothing is filed
            // against the quote's own id.
            Audit(session, string.Format("Quote {0} deleted", quote.QuoteNumber), TordeMex.AuditableType.Customer, quote.CustomerId, null, null);
        }

        #endregion
    }
}
