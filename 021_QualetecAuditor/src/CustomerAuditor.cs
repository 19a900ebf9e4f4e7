/*
 * Records customer creation, edits and deletion as audit entries against the customer's Id. Added
 * and Deleted write one entry naming the customer. Modified writes one entry per changed member.
 * Id-valued members are resolved to readable text through repository lookups or the payment-method
 * enum, the credit-hold flag becomes Hold or Unhold, and all other members are labelled with a
 * display name and their raw new value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Qualetec.Auditor.Contract;
using Qualetec.DorlaBex;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Loader;

namespace Qualetec.Auditor
{
    public class CustomerAuditor : Auditor, ICustomerAuditor
    {
        public override void Audit(IAuditable obj, DataRowState state, List<IModifiedMemberInfo> modifiedMembers, IApplicationSession session)
        {
            // A non-ICustomer object makes customer null, and every handler then throws on
            // customer.Id.
            var customer = obj as ICustomer;
            switch(state)
            {
                case DataRowState.Added:
                    AuditAddCustomer(customer,session);
                    break;
                case DataRowState.Modified:
                    AuditModifiedCustomer(customer,modifiedMembers,session);
                    break;
                case DataRowState.Deleted:
                    AuditDeleteCustomer(customer,session);
                    break;
                default:
                    break;
            }
        }

        private void AuditAddCustomer(ICustomer customer, IApplicationSession session)
        {
            Audit(session, string.Format("Customer {0} created", customer.CustomerName),TordeMex.AuditableType.Customer,customer.Id);
        }
        private void AuditModifiedCustomer(ICustomer customer, List<IModifiedMemberInfo> modifiedMembers, IApplicationSession session)
        {
            foreach(var m in modifiedMembers)
            {
                // CurrentValue is read with "as Guid?"; a value that is not a Guid becomes null,
                // and the message then ends with an empty name.
                if (m.Member.Equals("PrimaryContactId"))
                    Audit(session, string.Format("Primary contact changed to {0}",GetContactName(m.CurrentValue as Guid?)),
                        TordeMex.AuditableType.Customer, customer.Id);
                else if (m.Member.Equals("PaymentTermId"))
                    Audit(session, string.Format("Payment terms changed to {0}", GetPaymentTerms(m.CurrentValue as Guid?)),
                        TordeMex.AuditableType.Customer, customer.Id);
                else if (m.Member.Equals("PaymentMethodId"))
                    Audit(session, string.Format("Payment method changed to {0}",GetPaymentMethod(m.CurrentValue as int?)),
                        TordeMex.AuditableType.Customer, customer.Id);
                else if (m.Member.Equals("CreditHold"))
                    Audit(session, string.Format("Credit hold changed to {0}",(bool)m.CurrentValue? "Hold":"Unhold"),
                        TordeMex.AuditableType.Customer, customer.Id);
                else
                Audit(session, string.Format("{0} changed to {1}", GetDisplayPropertyName(m.Member), m.CurrentValue), TordeMex.AuditableType.Customer, customer.Id);
            }
        }

        private void AuditDeleteCustomer(ICustomer customer, IApplicationSession session)
        {
            Audit(session, string.Format("Customer {0} deleted", customer.CustomerName), TordeMex.AuditableType.Customer, customer.Id);
        }

        private string GetContactName(Guid? contactId)
        {
            // Null and Guid.Empty both return "" without querying the repository.
            if (contactId == null || contactId.Equals(Guid.Empty))
                return "";
            var contact = Repositories.ContactRepository.All().FirstOrDefault(c => c.Id == contactId.Value);
            if (contact == null)
                return "";
            return string.Format("{0} {1}", contact.FirstName, contact.LastName);
        }

        private string GetPaymentTerms(Guid? paymentTermId)
        {
            // GetValueOrDefault turns null into Guid.Empty, so null and empty ids both give "". An
            // id with no matching term falls to ?? "".
            return paymentTermId.GetValueOrDefault().Equals(Guid.Empty)
                ? ""
                : Repositories.PaymentTermRepository.All().Where(p => p.Id == paymentTermId.Value)
                              .Select(p => p.PaymentTermName).FirstOrDefault() ?? "";
        }

        private string GetPaymentMethod(int? paymentMethodId)
        {
            // Null and 0 both give "", since GetValueOrDefault maps null to 0.
            if (paymentMethodId.GetValueOrDefault() == 0)
                return "";
            var method = "";

            // Any number outside the four listed methods hits the default case and gives "".
            switch ((TordeMex.PaymentMethod)paymentMethodId.GetValueOrDefault())
            {
                case TordeMex.PaymentMethod.Cash:
                    method = "Cash";
                    break;
                case TordeMex.PaymentMethod.Cheque:
                    method = "Cheque";
                    break;
                case TordeMex.PaymentMethod.CreditCard:
                    method = "Credit Card";
                    break;
                case TordeMex.PaymentMethod.Eftpos:
                    method = "Eftpos";
                    break;
                default:
                    method = "";
                    break;
            }
            return method;
        }

        /// <summary>
        /// Unmatched names return "", which leaves the audit message with a blank label.
        /// </summary>
        private string GetDisplayPropertyName(string propertyName)
        {
            var name = "";
            if (propertyName.Equals("CustomerName"))
                name = "Customer name";
            else if (propertyName.Equals("PhysicalAddress"))
                name = "Physical address";
            else if (propertyName.Equals("PostalAddress"))
                name = "Postal address";
            else if (propertyName.Equals("PhoneWork"))
                name = "Phone work";
            else if (propertyName.Equals("Email"))
                name = "Email";
            else if (propertyName.Equals("PhoneHome"))
                name = "Phone home";
            else if (propertyName.Equals("Mobile"))
                name = "Mobile";
            else if (propertyName.Equals("Fax"))
                name = "Fax";
            else if (propertyName.Equals("Website"))
                name = "Website";
            else if (propertyName.Equals("CreditLimit"))
                name = "Credit limit";
            return name;
        }
    }
}
