/*
 * Logs audit entries for work orders as they are added, changed or deleted. Audit casts the object
 * and dispatches by row state. Creation is filed under both the customer and the work order, field
 * changes under the work order alone, and deletion under the customer. Ids in changed fields are
 * turned into readable names through AuditorHelper.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using Qualetec.Auditor.Contract;
using Qualetec.DorlaBex.Model;

namespace Qualetec.Auditor
{
    public class WorkOrderAuditor : Auditor, IWorkOrderAuditor
    {
        #region Implementation of IAuditor

        public override void Audit(IAuditable obj, DataRowState state, List<IModifiedMemberInfo> modifiedMembers, IApplicationSession session)
        {
            IWorkOrder wo = obj as IWorkOrder;

            switch (state)
            {
                case DataRowState.Added:
                    AuditAddWO(wo, session);
                    break;
                case DataRowState.Modified:
                    AuditModifiedWO(wo, modifiedMembers, session);
                    break;
                case DataRowState.Deleted:
                    AuditDeleteWO(wo, session);
                    break;
            }
        }

        /// <summary>
        /// The same message is recorded twice: once for the customer, with the work order passed as
        /// a second type and id, and once for the work order itself.
        /// </summary>
        void AuditAddWO(IWorkOrder wo, IApplicationSession session)
        {
            var desc = String.Format("Work order {0} created", wo.WorkOrderNumber);

            // add
            Audit(session, desc, TordeMex.AuditableType.Customer, wo.CustomerId, TordeMex.AuditableType.WorkOrder, wo.Id);
            Audit(session, desc, TordeMex.AuditableType.WorkOrder, wo.Id);
        }

        void AuditModifiedWO(IWorkOrder wo, List<IModifiedMemberInfo> modifiedMembers, IApplicationSession session)
        {
            // Dates here follow the current culture's short date pattern, read once per call,
            // unlike the fixed dd/MM/yyyy used by the vehicle auditors.
            var format = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;

            // New values are read from the work order rather than from member.CurrentValue, and
            // only the ten member names in the chain produce entries.
            foreach (var member in modifiedMembers)
            {
                // A null DueDate gives "Due date changed to " with an empty value; StatusId is
                // named through the WorkOrderStatus enum, and a null JobType is passed on as its
                // type's default value.
                if (member.Member.Equals("WorkOrderDate"))
                    // Modified WO date
                    Audit(session, String.Format("Work order date changed to {0}", wo.WorkOrderDate.ToString(format)), TordeMex.AuditableType.WorkOrder, wo.Id);

                else if (member.Member.Equals("CustomerId"))
                    Audit(session, String.Format("Customer changed to {0}", AuditorHelper.GetCustomerName(wo.CustomerId)), TordeMex.AuditableType.WorkOrder, wo.Id);

                else if (member.Member.Equals("ContactId"))
                    Audit(session, String.Format("Contact changed to {0}", AuditorHelper.GetContactName(wo.ContactId)), TordeMex.AuditableType.WorkOrder, wo.Id);

                else if (member.Member.Equals("VehicleId"))
                    Audit(session, String.Format("Vehicle changed to {0}", AuditorHelper.GetVehicle(wo.VehicleId)), TordeMex.AuditableType.WorkOrder, wo.Id);

                else if (member.Member.Equals("PaymentTermId"))
                    Audit(session, String.Format("Payment term changed to {0}", AuditorHelper.GetPaymentTerm(wo.PaymentTermId)), TordeMex.AuditableType.WorkOrder, wo.Id);

                else if (member.Member.Equals("DueDate"))
                    Audit(session, String.Format("Due date changed to {0}", wo.DueDate != null ? wo.DueDate.Value.ToString(format) : ""), TordeMex.AuditableType.WorkOrder, wo.Id);

                else if (member.Member.Equals("InsuranceCompanyId"))
                    Audit(session, String.Format("Insurance company changed to {0}", AuditorHelper.GetInsuranceCompany(wo.InsuranceCompanyId)), TordeMex.AuditableType.WorkOrder, wo.Id);

                else if (member.Member.Equals("InsuranceClaimNumber"))
                    Audit(session, String.Format("Insurance claim# changed to {0}", wo.InsuranceClaimNumber), TordeMex.AuditableType.WorkOrder, wo.Id);

                else if (member.Member.Equals("StatusId"))
                    // Modified status
                    Audit(session, String.Format("Status changed to {0}", AuditorHelper.GetNameFromEnum<TordeMex.WorkOrderStatus>(wo.StatusId)), TordeMex.AuditableType.WorkOrder, wo.Id);

                else if (member.Member.Equals("JobType"))
                    Audit(session, String.Format("Job type changed to {0}", AuditorHelper.GetCustomDescription(wo.JobType.GetValueOrDefault(), 8)), TordeMex.AuditableType.WorkOrder, wo.Id);
            }
        }

        /// <summary>
        /// Deletion is recorded only against the customer, and the message names the work order by
        /// its number.
        /// </summary>
        void AuditDeleteWO(IWorkOrder wo, IApplicationSession session)
        {
            Audit(session, String.Format("Work order {0} deleted", wo.WorkOrderNumber), TordeMex.AuditableType.Customer, wo.CustomerId);
        }
        #endregion
    }
}
