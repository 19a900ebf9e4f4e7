/*
 * Records company edits as audit entries. Audit casts the object to ICompany and dispatches on the
 * row state. Only the Modified path writes anything: one entry per changed member, labelled with a
 * readable property name. The Added and Deleted handlers write no entries, and other states are
 * ignored.
 */
using System.Collections.Generic;
using System.Data;
using Qualetec.Auditor.Contract;
using Qualetec.DorlaBex.Model;

namespace Qualetec.Auditor
{
    public class CompanyAuditor : Auditor,ICompanyAuditor
    {
        public override void Audit(IAuditable obj, DataRowState state, List<IModifiedMemberInfo> modifiedMembers, IApplicationSession session)
        {
            // The object must be an ICompany; otherwise company is null and the Modified path
            // throws when it reads company.Id.
            var company = obj as ICompany;
            switch (state)
            {
                case DataRowState.Added:
                    AuditAddCompany(company, session);
                    break;
                case DataRowState.Modified:
                    AuditModifiedCompany(company,modifiedMembers,session);
                    break;
                case DataRowState.Deleted:
                    AuditDeleteCompany(company, session);
                    break;
                default:
                    break;
            }
        }

        private void AuditAddCompany(ICompany company, IApplicationSession session)
        {
        }

        private void AuditModifiedCompany(ICompany company, List<IModifiedMemberInfo> modifiedMembers, IApplicationSession session)
        {
            // modifiedMembers must be non-null on the Modified path; an empty list writes no
            // entries.
            foreach(var m in modifiedMembers)
            {
                // For example, member "TaxRate" with CurrentValue 15 is logged as "Tax rate
                // changed to 15" against the company's Id.
                Audit(session, string.Format("{0} changed to {1}", GetDisplayPropertyName(m.Member), m.CurrentValue), TordeMex.AuditableType.Company, company.Id);
            }
        }

        private void AuditDeleteCompany(ICompany company, IApplicationSession session)
        {
        }

        /// <summary>
        /// A property name not listed here maps to "", so its entry reads " changed to
        /// &lt;value&gt;".
        /// </summary>
        private string GetDisplayPropertyName(string propertyName)
        {
            var name = "";
            if (propertyName.Equals("CompanyName"))
                name = "Company name";
            else if (propertyName.Equals("Address"))
                name = "Address";
            else if (propertyName.Equals("PhoneNumber"))
                name = "Phone number";
            else if (propertyName.Equals("PhoneNumber"))
                name = "Phone number";
            else if (propertyName.Equals("Fax"))
                name = "Fax";
            else if (propertyName.Equals("EmailAddress"))
                name = "Email";
            else if (propertyName.Equals("GstRegNumber"))
                name = "Gst Number";
            else if (propertyName.Equals("CompanyRegNumber"))
                name = "Company number";
            else if (propertyName.Equals("TaxRate"))
                name = "Tax rate";
            return name;

        }
    }
}
