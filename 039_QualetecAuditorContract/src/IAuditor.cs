/*
 * Declares IAuditor, whose Audit receives the IAuditable object along with the same state,
 * modified member list and session that IAuditable.Audit takes, plus a set of per-entity auditor
 * interfaces.
 */
using System.Collections.Generic;
using System.Data;
using Qualetec.DorlaBex.Model;

namespace Qualetec.Auditor.Contract
{
    public interface IAuditor
    {
        void Audit(IAuditable obj, DataRowState state, List<IModifiedMemberInfo> modifiedMembers, IApplicationSession session);
    }

    /// <summary>
    /// Each of these interfaces adds no members and differs from IAuditor only by type, so an
    /// implementer still supplies the single Audit method.
    /// </summary>
    public interface ICompanyAuditor : IAuditor { }
    public interface IContactAuditor : IAuditor { }
    public interface ICustomerAuditor : IAuditor { }
    public interface IEmployeeAuditor : IAuditor { }
    public interface IEntityContactAuditor : IAuditor { }
    public interface IInvoiceAuditor : IAuditor { }
    public interface IProductAuditor : IAuditor { }
    public interface IQuoteAuditor : IAuditor { }
    public interface ISupplierAuditor : IAuditor { }
    public interface IUserAuditor : IAuditor { }
    public interface IVehicleAuditor : IAuditor { }
    public interface IVehicleMaintenanceAuditor : IAuditor { }
    public interface IWorkOrderAuditor : IAuditor { }
}
