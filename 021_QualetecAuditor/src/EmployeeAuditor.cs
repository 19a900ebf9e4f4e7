/*
 * Records employee creation, edits and deletion as audit entries against the employee's Id. Audit
 * casts the object to IEmployee and dispatches on the row state. Added and Deleted write one entry
 * naming the employee. Modified writes one entry per changed member. The IsActive flag gets its
 * own wording, and every other member is logged with a display label and its new value.
 */
using System.Collections.Generic;
using System.Data;
using Qualetec.Auditor.Contract;
using Qualetec.DorlaBex.Model;

namespace Qualetec.Auditor
{
    public class EmployeeAuditor : Auditor, IEmployeeAuditor
    {
        public override void Audit(IAuditable obj, DataRowState state, List<IModifiedMemberInfo> modifiedMembers, IApplicationSession session)
        {
            // A non-IEmployee object makes employee null, and each handler then throws when it
            // reads its fields.
            var employee = obj as IEmployee;
            switch (state)
            {
                case DataRowState.Added:
                    AuditAddEmployee(employee,session);
                    break;
                case DataRowState.Modified:
                    AuditModifiedEmployee(employee,modifiedMembers,session);
                    break;
                case DataRowState.Deleted:
                    AuditDeleteEmployee(employee,session);
                    break;
                default:
                    break;
            }
        }

        private void AuditAddEmployee(IEmployee employee, IApplicationSession session)
        {
            Audit(session, string.Format("Employee {0} {1} created", employee.FirstName, employee.LastName),
                  TordeMex.AuditableType.Employee, employee.Id);
        }

        private void AuditModifiedEmployee(IEmployee employee, List<IModifiedMemberInfo> modifiedMembers, IApplicationSession session)
        {
            // An empty modifiedMembers list writes no entries; a null list throws here.
            foreach(var m in modifiedMembers)
            {
                // The active state is read from employee.IsActive, not from m.CurrentValue, so the
                // message reflects the object as passed in. A false value yields "Employee changed
                // to In active".
                if (m.Member.Equals("IsActive"))
                    Audit(session, string.Format("Employee changed to {0}", employee.IsActive?"Active":"In active"),
                          TordeMex.AuditableType.Employee, employee.Id);
                else
                    Audit(session, string.Format("{0} changed to {1}", GetDisplayPropertyName(m.Member), m.CurrentValue),
                      TordeMex.AuditableType.Employee, employee.Id);
            }
        }

        private void AuditDeleteEmployee(IEmployee employee, IApplicationSession session)
        {
            Audit(session, string.Format("Employee {0} {1} deleted", employee.FirstName, employee.LastName),
                  TordeMex.AuditableType.Employee, employee.Id);
        }

        /// <summary>
        /// Maps model property names to labels. Any other name, such as IsActive if it reached
        /// here, returns "".
        /// </summary>
        private string GetDisplayPropertyName(string propertyName)
        {
            var name = "";
            if (propertyName.Equals("FirstName"))
                name = "First name";
            else if (propertyName.Equals("LastName"))
                name = "Last name";
            else if (propertyName.Equals("LastReviewDate"))
                name = "Last review date";
            else if (propertyName.Equals("PhysicalAddress"))
                name = "Physical address";
            else if (propertyName.Equals("PostalAddress"))
                name = "Postal address";
            else if (propertyName.Equals("Email"))
                name = "Email";
            else if (propertyName.Equals("PhoneHome"))
                name = "Phone home";
            else if (propertyName.Equals("Mobile"))
                name = "Mobile";
            return name;
        }
    }
}
