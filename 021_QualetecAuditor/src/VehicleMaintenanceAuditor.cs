/*
 * Writes vehicle-level audit entries when a maintenance date record changes. Audit casts the
 * object and, for modified rows, walks the changed members. A DueDate change is logged as set or
 * removed. A Sent flag that is now true is logged as a reminder sent to the vehicle's owner, who
 * is found by joining vehicles to customers.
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
    public class VehicleMaintenanceAuditor : Auditor, IVehicleMaintenanceAuditor
    {
        #region Implementation of IAuditor

        public override void Audit(IAuditable obj, DataRowState state, List<IModifiedMemberInfo> modifiedMembers, IApplicationSession session)
        {
            IVehicleMaintenanceDate vehicleMaintenance = obj as IVehicleMaintenanceDate;

            switch (state)
            {
                case DataRowState.Added:
                    AuditAddVehicleMaintenance(vehicleMaintenance, session);
                    break;
                case DataRowState.Modified:
                    AuditModifiedVehicle(vehicleMaintenance, modifiedMembers, session); ;
                    break;
                case DataRowState.Deleted:
                    break;
            }
        }

        void AuditAddVehicleMaintenance(IVehicleMaintenanceDate vehicleMaintenance, IApplicationSession session)
        {
        }

        void AuditModifiedVehicle(IVehicleMaintenanceDate vehicleMaintenance, List<IModifiedMemberInfo> modifiedMembers, IApplicationSession session)
        {
            // The record's description names the kind of maintenance; it is lowercased inside the
            // due-date messages but kept as is in the reminder message.
            var desc = vehicleMaintenance.Description;

            foreach (var member in modifiedMembers)
            {
                if (member.Member.Equals("DueDate"))
                {
                    // DueDate is nullable: a value gives a dd/MM/yyyy date, while null gives a
                    // removal message.
                    if (vehicleMaintenance.DueDate != null)
                        Audit(session, String.Format("Next {0} date changed to {1:dd/MM/yyyy}", desc.ToLower(), vehicleMaintenance.DueDate), TordeMex.AuditableType.Vehicle, vehicleMaintenance.VehicleId);
                    else
                        Audit(session, String.Format("Next {0} date removed", desc.ToLower()), TordeMex.AuditableType.Vehicle, vehicleMaintenance.VehicleId);
                }
                else if (member.Member.Equals("Sent"))
                {
                    // Only a true Sent is logged; a null DueDate prints as the short date of
                    // DateTime.MinValue through GetValueOrDefault.
                    if (vehicleMaintenance.Sent)
                        Audit(session, String.Format("{0} maintenance reminder [{1}] sent to {2}", desc, vehicleMaintenance.DueDate.GetValueOrDefault().ToShortDateString(), GetCustomerDetail(vehicleMaintenance.VehicleId)), TordeMex.AuditableType.Vehicle, vehicleMaintenance.VehicleId);
                }
            }
        }

        #region Helper methods

        /// <summary>
        /// Matches the vehicle's ClientId to a customer and returns the name followed by a space
        /// and the mobile, or the name with a trailing space when the mobile is null.
        /// </summary>
        string GetCustomerDetail(Guid vehicleId)
        {
            var q = from v in Repositories.VehicleRepository.Find()
                    join c in Repositories.CustomerRepository.All() on v.ClientId equals c.Id
                    where v.Id.Equals(vehicleId)
                    select c;

            var customer = q.FirstOrDefault();

            return String.Format("{0} {1}", customer.CustomerName, customer.Mobile == null? "" : customer.Mobile.ToString());
        }
        #endregion

        #endregion
    }
}
