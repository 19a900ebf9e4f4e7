/*
 * Turns invoice changes into audit messages. Audit dispatches on the row's DataRowState to an add,
 * modify or delete method. Each of these builds text and passes it to the inherited Audit overload
 * with an entity type and id, plus an optional second type and id pair, so one event can be filed
 * under the customer, the work order and the invoice. Modified rows yield one message per
 * recognised member name.
 */
using Qualetec.Auditor.Contract;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common;
using System;
using System.Collections.Generic;
using System.Data;

namespace Qualetec.Auditor
{
    public class InvoiceAuditor : Auditor, IInvoiceAuditor
    {
        public override void Audit(IAuditable obj, DataRowState state, List<IModifiedMemberInfo> modifiedMembers, DorlaBex.Model.IApplicationSession session)
        {
            // The cast yields null when obj is not an IInvoice, and every branch below reads inv's
            // properties, so callers must pass an invoice.
            IInvoice inv = obj as IInvoice;

            // Other states such as Unchanged or Detached match no case and produce no messages.
            switch (state)
            {
                case DataRowState.Added:
                    AuditAddInvoice(inv, session);
                    break;
                case DataRowState.Modified:
                    AuditModifiedInvoice(inv, modifiedMembers, session);
                    break;
                case DataRowState.Deleted:
                    AuditDeleteInvoice(inv, session);
                    break;
            }
        }

        #region add invoice

        private void AuditAddInvoice(IInvoice inv, IApplicationSession session)
        {
            string message = string.Format("Invoice {0} created", inv.InvoiceNumber);
            // The creation is filed up to three ways: under the customer with the invoice as the
            // second pair, under the invoice alone, and under the work order when there is one.
            Audit(session, message, TordeMex.AuditableType.Customer, inv.CustomerId, TordeMex.AuditableType.Invoice, inv.Id);
            Audit(session, message, TordeMex.AuditableType.Invoice, inv.Id, null, null);
            // GetValueOrDefault turns a null WorkOrderId into Guid.Empty, so both null and empty
            // ids skip the work-order entry, and .Value below is read only when it holds a real
            // id.
            if (inv.WorkOrderId.GetValueOrDefault() != Guid.Empty)
                Audit(session, message, TordeMex.AuditableType.WorkOrder, inv.WorkOrderId.Value, TordeMex.AuditableType.Invoice, inv.Id);
        }

        #endregion

        #region edit invoice

        private void AuditModifiedInvoice(IInvoice inv, List<IModifiedMemberInfo> modifiedMembers, IApplicationSession session)
        {
            // The current culture's short date pattern is read once and reused for both
            // InvoiceDate and DueDate; ExportedDate uses its own fixed format instead.
            var date = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;

            // Members are handled in list order, one message each; names not tested below are
            // ignored, and a name listed twice is logged twice. Messages show the invoice's
            // current property values, not m.CurrentValue.
            foreach (IModifiedMemberInfo m in modifiedMembers)
            {
                if (m.Member.Equals("InvoiceDate"))
                {
                    Audit(session, string.Format("Invoice date changed to {0}", inv.InvoiceDate.ToString(date)), TordeMex.AuditableType.Invoice, inv.Id, null, null);
                }
                else if (m.Member.Equals("CustomerId"))
                {
                    Audit(session, string.Format("Customer changed to {0}", AuditorHelper.GetCustomerName(inv.CustomerId)), TordeMex.AuditableType.Invoice, inv.Id, null, null);
                }
                else if (m.Member.Equals("ContactId"))
                {
                    Audit(session, string.Format("Contact changed to {0}", AuditorHelper.GetContactName(inv.ContactId)), TordeMex.AuditableType.Invoice, inv.Id, null, null);
                }
                else if (m.Member.Equals("VehicleId"))
                {
                    Audit(session, string.Format("Vehicle changed to {0}", AuditorHelper.GetVehicle(inv.VehicleId.GetValueOrDefault())), TordeMex.AuditableType.Invoice, inv.Id, null, null);
                }
                else if (m.Member.Equals("PaymentTermId"))
                {
                    Audit(session, string.Format("Payment term changed to {0}", AuditorHelper.GetPaymentTerm(inv.PaymentTermId)), TordeMex.AuditableType.Invoice, inv.Id, null, null);
                }
                else if (m.Member.Equals("DueDate"))
                {
                    Audit(session, string.Format("Due date changed to {0}", inv.DueDate.ToString(date)), TordeMex.AuditableType.Invoice, inv.Id, null, null);
                }
                else if (m.Member.Equals("InsuranceCompanyId"))
                {
                    Audit(session, string.Format("Insurance company changed to {0}", AuditorHelper.GetInsuranceCompany(inv.InsuranceCompanyId)), TordeMex.AuditableType.Invoice, inv.Id, null, null);
                }
                else if (m.Member.Equals("InsuranceClaimNumber"))
                {
                    Audit(session, string.Format("Insurance claim# changed to {0}", inv.InsuranceClaimNumber), TordeMex.AuditableType.Invoice, inv.Id, null, null);
                }
                else if (m.Member.Equals("StatusId"))
                {
                    Audit(session, string.Format("Status changed to {0}", AuditorHelper.GetNameFromEnum<TordeMex.InvoiceStatus>(inv.StatusId)), TordeMex.AuditableType.Invoice, inv.Id, null, null);
                }
                else if (m.Member.Equals("IsVoid"))
                {
                    Audit(session, inv.InvoiceNumber + " is voided", TordeMex.AuditableType.Invoice, inv.Id, null, null);
                }
                else if (m.Member.Equals("ExportedDate"))
                {
                    //Invoice exported to Accounting package on dd/mm/yyyy
                    //Invoice marked as not exported
                    if (m.CurrentValue != m.OriginalValue && m.CurrentValue != null)
                    {
                        // Reached when the value changed and the new value is not null. The
                        // day-month-year order is fixed, while each slash is replaced by the
                        // current culture's date separator.
                        Audit(session, string.Format("Invoice exported to Accounting package on {0:dd/MM/yyyy}", inv.ExportedDate.Value), TordeMex.AuditableType.Invoice, inv.Id, null, null);
                    }
                    else
                    {
                        // Any other ExportedDate change, including one to null, is logged as not
                        // exported.
                        Audit(session, "Invoice marked as not exported", TordeMex.AuditableType.Invoice, inv.Id, null, null);
                    }                
                }
            }
        }

        #endregion

        #region delete invoice

        private void AuditDeleteInvoice(IInvoice inv, IApplicationSession session)
        {
            // Deletion is logged under the customer given by InvoiceTo and, when set, under the
            // work order, each with no second type and id pair.
            string message = string.Format("Invoice {0} deleted", inv.InvoiceNumber);
            Audit(session, message, TordeMex.AuditableType.Customer, inv.InvoiceTo, null, null);
            if (inv.WorkOrderId.GetValueOrDefault() != Guid.Empty)
                Audit(session, message, TordeMex.AuditableType.WorkOrder, inv.WorkOrderId.Value, null, null);
        }

        #endregion
    }
}
