/*
 * Serves insurance company requests: searching, summarizing, adding, updating and deleting.
 * Searches read from the InsuranceCompany repository, narrow the sequence by each filter the
 * request sets, and convert the results to service DTOs. The three write paths share one shape.
 * Each validates the session, opens a unit of work, lets a private Process method register a new,
 * changed or removed domain object, and then commits. An exception thrown by validation or lookup
 * inside a Process method skips Commit.
 */
using System;
using System.Linq;
using System.Text;
using Qualetec.DorlaBex.Business.Contract;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Loader;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.DorlaBex.Domain.DomainObjects;
using Qualetec.DorlaBex.Domain;
using Qualetec.Validation;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Repository;
using Qualetec.DorlaBex.Service.Common.Exceptions;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Service.Common;

namespace Qualetec.DorlaBex.Business
{
    public class InsuranceCompanyBusiness : IInsuranceCompanyBusiness
    {
        /// <summary>
        /// Filters combine as AND, and each applies only when set, so an empty Guid or a blank code
        /// or name skips that filter. Code is matched as a case-sensitive substring and name as a
        /// case-insensitive one through ToLower. For example, the name "mut" matches "Mutual Life".
        /// </summary>
        FindInsuranceCompanyResponse IInsuranceCompanyBusiness.FindInsuranceCompany(FindInsuranceCompanyRequest request)
        {
            var list = Repositories.InsuranceCompany.Find();
            if (!request.InsuranceCompanyId.Equals(Guid.Empty))
            {
                list = list.Where(i => i.Id.Equals(request.InsuranceCompanyId));
            }

            if (!string.IsNullOrWhiteSpace(request.CompanyCode))
            {
                list = list.Where(i => i.CompanyCode.Contains(request.CompanyCode));
            }

            if (!string.IsNullOrWhiteSpace(request.CompanyName))
            {
                list = list.Where(i => i.CompanyName.ToLower().Contains(request.CompanyName.ToLower()));
            }

            // When IncludeDiscontinued is null or true, discontinued companies stay in the list;
            // only false removes them.
            if (request.IncludeDiscontinued != null)
            {
                if (!request.IncludeDiscontinued.Value)
                {
                    list = list.Where(i => i.Discontinued == false);
                }
            }

            return new FindInsuranceCompanyResponse()
            {
                Success = true,
                InsuranceCompanies = list.Convert<IInsuranceCompany, Qualetec.DorlaBex.Service.Common.DTO.InsuranceCompany>().ToArray()
            };
        }

        /// <summary>
        /// All filtering is left to the repository. The request passes straight through, and its
        /// Records are copied into an array.
        /// </summary>
        Service.Common.Response.FindInsuranceCompanySummaryResponse IInsuranceCompanyBusiness.FindInsuranceCompanySummary(Service.Common.Request.FindInsuranceCompanySummaryRequest request)
        {
            var result = Repositories.InsuranceCompany.FindInsuranceCompanySummary(request);

            return new Service.Common.Response.FindInsuranceCompanySummaryResponse()
            {
                Success = true,
                InsuranceCompanies = result.Records.ToArray()
            };
        }

        AddInsuranceCompanyResponse IInsuranceCompanyBusiness.AddInsuranceCompany(AddInsuranceCompanyRequest request)
        {
            IApplicationSession session = null;
            SessionHelper.ValidateSession(request, out session);
            using (var uow = new UnitOfWork(session))
            {
                this.ProcessAddInsuranceCompany(request, uow);

                // The added company is read back from the unit of work before Commit. This lets
                // the response carry the object built in ProcessAddInsuranceCompany, including any
                // generated CompanyCode. ProcessAddInsuranceCompany registers one new item, so
                // FirstOrDefault picks it.
                var insuranceCompany = uow.GetItems(TransactionType.AddNew).FirstOrDefault() as IInsuranceCompany;

                uow.Commit();

                return new AddInsuranceCompanyResponse()
                {
                    Success = true,
                    InsuranceCompany = insuranceCompany.Convert<IInsuranceCompany, Service.Common.DTO.InsuranceCompany>()
                };
            }
        }

        UpdateInsuranceCompanyResponse IInsuranceCompanyBusiness.UpdateInsuranceCompany(UpdateInsuranceCompanyRequest request)
        {
            IApplicationSession session = null;
            SessionHelper.ValidateSession(request, out session);
            using (var uow = new UnitOfWork(session))
            {
                this.ProcessUpdateInsuranceCompany(request, uow);

                uow.Commit();

                return new UpdateInsuranceCompanyResponse()
                {
                    Success = true
                };
            }
        }

        DeleteInsuranceCompanyResponse IInsuranceCompanyBusiness.DeleteInsuranceCompany(DeleteInsuranceCompanyRequest request)
        {
            IApplicationSession session = null;
            SessionHelper.ValidateSession(request, out session);
            using (var uow = new UnitOfWork(session))
            {
                this.ProcessDeleteInsuranceCompany(request, uow);

                uow.Commit();

                return new DeleteInsuranceCompanyResponse()
                {
                    Success = true
                };
            }
        }

        private void ProcessAddInsuranceCompany(AddInsuranceCompanyRequest request, UnitOfWork uow)
        {
            var repo = Repositories.InsuranceCompany;

            // Validation runs before conversion, so an invalid DTO throws before anything is
            // registered with the unit of work.
            ValidationHelper.EnsureFieldValid(request.InsuranceCompany);

            var newInsuranceCompany = this.CreateNewInsuranceCompany(request.InsuranceCompany);

            uow.RegisterNew(newInsuranceCompany, repo);
        }

        private IInsuranceCompany CreateNewInsuranceCompany(Service.Common.DTO.InsuranceCompany source)
        {
            var insuranceCompany = new Qualetec.DorlaBex.Domain.DomainObjects.InsuranceCompany();

            source.Convert<Service.Common.DTO.InsuranceCompany, Qualetec.DorlaBex.Domain.DomainObjects.InsuranceCompany>(insuranceCompany);

            // A blank code or the "<<Generated>>" placeholder is replaced by the repository's next
            // number. Any other code is kept as the caller gave it.
            if (string.IsNullOrWhiteSpace(insuranceCompany.CompanyCode) || insuranceCompany.CompanyCode.Equals("<<Generated>>"))
            {
                insuranceCompany.CompanyCode = Repositories.InsuranceCompany.NextNumber();
            }

            return insuranceCompany;
        }

        private void ProcessUpdateInsuranceCompany(UpdateInsuranceCompanyRequest request, UnitOfWork uow)
        {
            ValidationHelper.EnsureFieldValid(request.InsuranceCompany);

            var insuranceCompanyToUpdate = this.GetInsuranceCompanyToUpdate(request.InsuranceCompany);

            uow.RegisterChanged(insuranceCompanyToUpdate, Repositories.InsuranceCompany);
        }

        private IInsuranceCompany GetInsuranceCompanyToUpdate(Service.Common.DTO.InsuranceCompany source)
        {
            // A fresh domain object is filled from the DTO rather than loaded from storage, so the
            // values registered as changed come from the request.
            IInsuranceCompany target = new Qualetec.DorlaBex.Domain.DomainObjects.InsuranceCompany();

            source.Convert<Service.Common.DTO.InsuranceCompany, IInsuranceCompany>(target);

            return target;
        }

        private void ProcessDeleteInsuranceCompany(DeleteInsuranceCompanyRequest request, UnitOfWork uow)
        {
            // The record is looked up to confirm it exists. If no company has the requested Id,
            // RecordNotFoundException is thrown before anything is registered, so
            // DeleteInsuranceCompany never reaches Commit.
            var record = Repositories.InsuranceCompany.Find().FirstOrDefault(i => i.Id.Equals(request.InsuranceCompanyId));
            if (record == null)
            {
                throw new RecordNotFoundException("Insurance company not found");
            }

            uow.RegisterRemoved(record, Repositories.InsuranceCompany);
        }
    }
}
