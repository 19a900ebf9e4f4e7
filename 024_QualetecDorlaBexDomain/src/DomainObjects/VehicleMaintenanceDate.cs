/*
 * Records a maintenance item for a vehicle: a description, an optional due date and a sent flag.
 * DueDate and Sent go through the inherited Set helper while VehicleId and Description assign
 * directly. Auditing goes to a vehicle maintenance auditor resolved from ServiceBlock through the
 * explicit IAuditable member.
 */
using System;
using System.Collections.Generic;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Domain;
using Qualetec.ServiceFactory;
using System.Data;
using Qualetec.Auditor;
using Qualetec.Auditor.Contract;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
    [Serializable]
    public class VehicleMaintenanceDate : DomainObject, IVehicleMaintenanceDate, IAuditable
    {
        private Guid _vehicleId;
        private string _description;
        /// <summary>
        /// Nullable, so an item can exist with no due date at all.
        /// </summary>
        private DateTime? _dueDate;
        private bool _sent;

        #region Properties
        public Guid VehicleId
        {
            get { return _vehicleId; }
            set { _vehicleId = value; }
        }


        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }


        public DateTime? DueDate
        {
            get { return _dueDate; }
            set { Set(ref _dueDate, value, "DueDate"); }
        }

        public bool Sent
        {
            get { return _sent; }
            set { Set(ref _sent, value, "Sent"); }
        }
        #endregion

        #region IAuditable Members

        /// <summary>
        /// Callable only through an IAuditable reference. It passes the object itself, along with
        /// the row state, modified members and session.
        /// </summary>
        void IAuditable.Audit(DataRowState state, List<IModifiedMemberInfo> modifiedMembers, IApplicationSession session)
        {
            ServiceBlock.Resolve<IVehicleMaintenanceAuditor>().Audit(this, state, modifiedMembers, session);
            }

        #endregion
    }
}
