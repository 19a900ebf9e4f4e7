/*
 * Records audit entries for vehicle rows that are added, modified or deleted. Audit casts the
 * object to a vehicle and dispatches by row state. Each handler builds a message, resolving make,
 * model and owner ids to names through repository lookups, and files it under the vehicle id,
 * except deletions, which go under the owning customer.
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
    public class VehicleAuditor : Auditor, IVehicleAuditor
    {
        #region Implementation of IAuditor

        /// <summary>
        /// Row states other than Added, Modified and Deleted produce no entry.
        /// </summary>
        public override void Audit(IAuditable obj, DataRowState state, List<IModifiedMemberInfo> modifiedMembers, IApplicationSession session)
        {
            IVehicle vehicle = obj as IVehicle;

            switch (state)
            {
                case DataRowState.Added:
                    AuditAddVehicle(vehicle, session);
                    break;
                case DataRowState.Modified:
                    AuditModifiedVehicle(vehicle, modifiedMembers, session);
                    break;
                case DataRowState.Deleted:
                    AuditDeleteVehicle(vehicle, session);
                    break;
            }
        }

        /// <summary>
        /// The creation message embeds the full description, e.g. registration, make, model and
        /// year as "ABC123 Toyota Corolla 2010".
        /// </summary>
        void AuditAddVehicle(IVehicle vehicle, IApplicationSession session)
        {
            // add
            Audit(session, String.Format("Vehicle {0} created", GetVehicleDescription(vehicle)), TordeMex.AuditableType.Vehicle, vehicle.Id);
        }

        void AuditModifiedVehicle(IVehicle vehicle, List<IModifiedMemberInfo> modifiedMembers, IApplicationSession session)
        {
            // Each changed member yields at most one entry; members outside the chain below, such
            // as RegistrationNo or Year, are not audited.
            foreach (var member in modifiedMembers)
            {
                // Id members take the new value from CurrentValue, which must unbox as a Guid,
                // while Mileage, WofIssuedDate and Discontinued are read from the vehicle itself;
                // the WOF date uses a fixed day/month/year format, and the Discontinued message
                // depends on the flag's current value.
                if (member.Member.Equals("ClientId"))
                    // Modified owner
                    Audit(session, String.Format("Owner changed to {0}", GetClientName((Guid)member.CurrentValue)), TordeMex.AuditableType.Vehicle, vehicle.Id);

                else if (member.Member.Equals("MakeId"))
                    // Modified make
                    Audit(session, String.Format("Vehicle make changed to {0}", GetMakeName((Guid)member.CurrentValue)), TordeMex.AuditableType.Vehicle, vehicle.Id);

                else if (member.Member.Equals("ModelId"))
                    // Modified model
                    Audit(session, String.Format("Vehicle model changed to {0}", GetModelName((Guid)member.CurrentValue)), TordeMex.AuditableType.Vehicle, vehicle.Id);

                else if (member.Member.Equals("Mileage"))
                    // Modified mileage
                    Audit(session, String.Format("Mileage changed to {0}", vehicle.Mileage), TordeMex.AuditableType.Vehicle, vehicle.Id);

                else if (member.Member.Equals("WofIssuedDate"))
                    // Modified wof issued date
                    Audit(session, String.Format("WOF Issued date changed to {0:dd/MM/yyyy}", vehicle.WofIssuedDate), TordeMex.AuditableType.Vehicle, vehicle.Id);

                else if (member.Member.Equals("Discontinued"))
                {
                    // Modified discontinuation status
                    if (vehicle.Discontinued)
                        Audit(session, "Vehicle discontinued", TordeMex.AuditableType.Vehicle, vehicle.Id);
                    else
                        Audit(session, "Vehicle re-activated", TordeMex.AuditableType.Vehicle, vehicle.Id);
                }
            }
        }

        /// <summary>
        /// A deleted vehicle is logged against its owner's customer record using ClientId, and the
        /// message names only the registration number.
        /// </summary>
        void AuditDeleteVehicle(IVehicle vehicle, IApplicationSession session)
        {
            Audit(session, String.Format("Vehicle {0} deleted", vehicle.RegistrationNo), TordeMex.AuditableType.Customer, vehicle.ClientId);
        }

        #region Help methods

        /// <summary>
        /// Scans the whole customer list for a match; an unknown id yields an empty string, so the
        /// message reads "Owner changed to " with nothing after it.
        /// </summary>
        string GetClientName(Guid id)
        {
            var customer = Repositories.CustomerRepository.All().FirstOrDefault(c => c.Id == id);

            if (customer == null)
                return "";

            return customer.CustomerName;
        }
        

        /// <summary>
        /// Same lookup pattern for makes; a missing make leaves a blank name in the message.
        /// </summary>
        string GetMakeName(Guid makeId)
        {
            var make = Repositories.VehicleMakeRepository.All().FirstOrDefault(c => c.Id == makeId);

            if(make == null)
                return "";

            return make.Make;
        }

        string GetModelName(Guid modelId)
        {
            var models = Repositories.VehicleModelRepository.All().FirstOrDefault(m => m.Id == modelId);

            if(models == null)
                return "";

            return models.Model;
        }

        string GetDisplayPropertyName(string propertyName)
        {
            var desc = "";

            if (propertyName.Equals("RegistrationNo"))
                desc = "Reg no.";
            
            else if (propertyName.Equals("Year"))
                desc = "Vehicle year";

            else if (propertyName.Equals("WofNo"))
                desc = "WOF no.";

            return desc;
        }

        /// <summary>
        /// A missing make or model leaves two spaces between neighbouring parts, because that
        /// lookup then returns an empty string.
        /// </summary>
        string GetVehicleDescription(IVehicle vehicle)
        {
            return String.Format("{0} {1} {2} {3}", vehicle.RegistrationNo, GetMakeName(vehicle.MakeId), GetModelName(vehicle.ModelId), vehicle.Year);
        }
        #endregion

        #endregion
    }
}
