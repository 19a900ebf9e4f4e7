/*
 * Stores licenses and serves them with a company name attached. Inserts and deletes go through
 * their command objects. Find projects each stored license into a new License that copies its
 * fields and adds a CompanyName read from the context's first company. FindLicense builds a Query
 * filtered by license type and hands it to the base class's ExecuteQuery.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;
using MD = Qualetec.DorlaBex.Domain.DomainObjects;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Prevalence
{
    public class LicenseRepository : PrevalenceRepository<ILicense>, ILicenseRepository
    {
        public LicenseRepository(PrevalenceEngine context) : base(context){}

        protected override ICommand CreateInsertCommand(ILicense obj)
        {
            return new AddLicenseCommand(obj);
        }

        protected override ICommand CreateUpdateCommand(ILicense obj)
        {
            throw new NotImplementedException();
        }

        protected override ICommand CreateDeleteCommand(ILicense obj)
        {
            return new DeleteLicenseCommand(obj);
        }

        public override IQueryable<ILicense> Find()
        {
            // The projection returns new License objects rather than the stored instances. It
            // calls getCompanyName once for each license as the sequence is enumerated, so every
            // license in a result shows the same company name.
            return (from l in QualetecContext.Licenses
                    select new MD.License()
                    {
                        CompanyName = getCompanyName(),
                        CreatedBy = l.CreatedBy,
                        CreatedDate = l.CreatedDate,
                        ExpiryDate = l.ExpiryDate,
                        Id = l.Id,
                        LicenseKey = l.LicenseKey,
                        LicenseType = l.LicenseType,
                        NumberOfUnit = l.NumberOfUnit,
                        UpdatedBy = l.UpdatedBy,
                        UpdatedDate = l.UpdatedDate,
                        SuppotOlderPlatform = l.SuppotOlderPlatform
                    }).AsQueryable();
        }

        /// <summary>
        /// Returns the CompanyName of the first company in the context, or an empty string when the
        /// context has no companies.
        /// </summary>
        private string getCompanyName()
        {
            string companyName = "";
            ICompany company = QualetecContext.Companies.FirstOrDefault();

            if(company != null)
            {
                companyName = company.CompanyName;
            }

            return companyName;
        }

        public QueryResult<ILicense> FindLicense(FindLicenseRequest request)
        {
            return ExecuteQuery(BuildQuery(request));
        }

        /// <summary>
        /// Adds an In criterion on LicenseType only when LicenseTypes is non-null and has at least
        /// one entry. For example, types {1, 2} give one criterion, while a null or empty array
        /// leaves the list empty. No paging is set on this query.
        /// </summary>
        private Query BuildQuery(FindLicenseRequest request)
        {
            Query query = new Query();
            List<Criteria> criterias = new List<Criteria>();

            if (request.LicenseTypes != null && request.LicenseTypes.Any())
            {
                criterias.Add(new TheCriteria<int[]>(Operator.In)
                {
                    Field = "LicenseType",
                    Value = request.LicenseTypes
                });
            }

            Helper.BuildCriterias(query, criterias);
            return query;
        }
    }
}
