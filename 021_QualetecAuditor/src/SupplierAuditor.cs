/*
 * Turns supplier changes into audit messages. Audit chooses the add, modify or delete path from
 * the DataRowState, and each path passes text with entity type and id pairs to the inherited Audit
 * overload. For modified rows, the active flag, payment term and payment method get their own
 * wording. The term name is read from the payment term repository and the method name comes from a
 * fixed enum mapping. Other members use a label table and their raw new value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Qualetec.Auditor.Contract;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Loader;

namespace Qualetec.Auditor
{
    public class SupplierAuditor : Auditor, ISupplierAuditor
    {
        public override void Audit(IAuditable obj, DataRowState state, List<IModifiedMemberInfo> modifiedMembers, DorlaBex.Model.IApplicationSession session)
        {
            // Null when obj is not an ISupplier; each path then reads supplier's properties.
            ISupplier supplier = obj as ISupplier;

            switch (state)
            {
                case DataRowState.Added:
                    AuditAddSupplier(supplier, session);
                    break;
                case DataRowState.Modified:
                    AuditModifiedSupplier(supplier, modifiedMembers,session);
                    break;
                case DataRowState.Deleted:
                    AuditDeleteSupplier(supplier, session);
                    break;
            }
        }

        #region add supplier

        /// <summary>
        /// Creation names the supplier by CompanyName and is filed under its own id.
        /// </summary>
        private void AuditAddSupplier(ISupplier supplier, DorlaBex.Model.IApplicationSession session)
        {
            Audit(session, string.Format("Supplier {0} created", supplier.CompanyName), TordeMex.AuditableType.Supplier, supplier.Id, null, null);
        }

        #endregion

        #region edit supplier

        private void AuditModifiedSupplier(ISupplier supplier, List<IModifiedMemberInfo> modifiedMembers, DorlaBex.Model.IApplicationSession session)
        {
            foreach (IModifiedMemberInfo m in modifiedMembers)
            {
                if (m.Member.Equals("IsActive"))
                {
                    // Wording follows the supplier's current IsActive: true gives "Active" and
                    // false gives "In active".
                    Audit(session, string.Format("Supplier changed to {0}" , supplier.IsActive ? "Active" : "In active"), TordeMex.AuditableType.Supplier, supplier.Id, null, null);
                }
                else if (m.Member.Equals("PaymentTermId"))
                {
                    // The term id becomes its name through the repository lookup below; a missing
                    // or unknown id gives an empty name.
                    Audit(session, string.Format("Prefered payment term changed to {0}" , GetPaymentTerm(supplier.PaymentTermId)), TordeMex.AuditableType.Supplier, supplier.Id, null, null);
                }
                else if (m.Member.Equals("PaymentMethodId"))
                {
                    Audit(session, string.Format("Prefered payment method changed to {0}", GetPaymentMethod(supplier.PaymentMethodId)), TordeMex.AuditableType.Supplier, supplier.Id, null, null);
                }
                else
                {
                    // Any other member uses its label and raw new value; an unmapped name gives an
                    // empty label, for example Fax with 123 gives " changed to 123".
                    Audit(session, string.Format("{0} changed to {1}", GetDisplayPropertyName(m.Member), m.CurrentValue), TordeMex.AuditableType.Supplier, supplier.Id, null, null);
                }               
            }
        }

        #endregion

        #region delete supplier

        private void AuditDeleteSupplier(ISupplier supplier, DorlaBex.Model.IApplicationSession session)
        {
            // Deletion is filed under the company from GetCompanyId, with the supplier as the
            // second pair.
            Audit(session, string.Format("Supplier {0} deleted", supplier.CompanyName), TordeMex.AuditableType.Company, GetCompanyId(), TordeMex.AuditableType.Supplier, supplier.Id);
        }

        #endregion

        #region private

        /// <summary>
        /// Label table for the generic change message; names not listed return an empty string.
        /// </summary>
        private string GetDisplayPropertyName(string propertyName)
        {
            string displayPropertyName = "";

            if (propertyName.Equals("CompanyName"))
            {
                displayPropertyName = "Company name";
            }
            else if (propertyName.Equals("Address"))
            {
                displayPropertyName = "Address";
            }
            else if (propertyName.Equals("Email"))
            {
                displayPropertyName = "Email";
            }
            else if (propertyName.Equals("WorkPhone"))
            {
                displayPropertyName = "Phone work";
            }
            else if (propertyName.Equals("Mobile"))
            {
                displayPropertyName = "Mobile";
            }
            else if (propertyName.Equals("PaymentTermId"))
            {
                displayPropertyName = "Payment Term";
            }
            else if (propertyName.Equals("PaymentMethodId"))
            {
                displayPropertyName = "Payment Method";
            }

            return displayPropertyName;
        }

        private string GetPaymentTerm(Guid? paymentTermId)
        {
            // A null id returns an empty string before any repository access.
            if(!paymentTermId.HasValue)
            {
                return "";
            }
            // Filters the repository's All() sequence by id and takes the first match, or null
            // when none matches.
            var paymentTerm = (from pt in Repositories.PaymentTermRepository.All()
                               where pt.Id.Equals(paymentTermId)
                               select pt).FirstOrDefault();

            if (paymentTerm == null)
            {
                return "";
            }

            return paymentTerm.PaymentTermName;
        }

        /// <summary>
        /// Maps the stored integer to wording by casting it to TordeMex.PaymentMethod; for example,
        /// the Cheque value gives "cheque".
        /// </summary>
        private string GetPaymentMethod(int? paymentMethod)
        {
            string paymentMethodName = "";
            if (!paymentMethod.HasValue)
            {
                return paymentMethodName;
            }

            switch ((TordeMex.PaymentMethod)paymentMethod.Value)
            {
                case TordeMex.PaymentMethod.Cash:
                    paymentMethodName = "cash";
                    break;
                case TordeMex.PaymentMethod.Cheque:
                    paymentMethodName = "cheque";
                    break;
                case TordeMex.PaymentMethod.CreditCard:
                    paymentMethodName = "credit card";
                    break;
                case TordeMex.PaymentMethod.Eftpos:
                    paymentMethodName = "eftpos";
                    break;
                // Integers outside the four named members, like a null id above, leave the empty
                // string.
                default:
                    break;
            }

            return paymentMethodName;
        }

        #endregion
    }
}
