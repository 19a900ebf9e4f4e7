/*
 * Serves reports and report templates. Reads build a repository query, narrow it by whichever
 * optional ids the request carries, and page it if asked. The query is then projected through
 * Convert into DTO arrays. Writes first check the request's session, which is then used to open a
 * UnitOfWork in a using block. They validate the template, register an insert, update or removal
 * on the unit of work, and call Commit last. Only the set-as-default path reads stored templates
 * before changing them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Qualetec.DorlaBex.Business.Contract;
using Qualetec.DorlaBex.Business.Validators;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository;
using Qualetec.DorlaBex.Repository.Loader;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Validation;


namespace Qualetec.DorlaBex.Business
{
    /// <summary>
    /// Every method is an explicit implementation of IReportBusiness, so callers can reach them
    /// only through that interface and not through a ReportBusiness variable.
    /// </summary>
    public class ReportBusiness : IReportBusiness
    {
        FindReportResponse IReportBusiness.FindReport(FindReportRequest request)
        {
            var query = Repositories.Report.Find();
            // TotalRows stays 0 unless paging is requested, so an unpaged call returns every
            // matching report but reports zero rows.
            var totalRow = 0;

            if (request.ReportId != null)
            {
                // Filters are chained Where calls, so when both ids are given a report must match
                // both.
                query = query.Where(r => r.Id.Equals(request.ReportId.Value));
            }

            if (request.ReportTypeId != null)
            {
                query = query.Where(r => r.ReportTypeId.Equals(request.ReportTypeId.Value));
            }

            if (request.Paging != null)
            {
                // Count runs after filtering but before Skip/Take, so it gives the full filtered
                // total. For example, 25 matches with Skip 10 and Take 10 return TotalRows 25 and
                // ten reports.
                totalRow = query.Count();
                query = query.Skip(request.Paging.Skip).Take(request.Paging.Take);
            }
           
            //Project and create response
            var response = new FindReportResponse()
            {
                Success = true,
                Reports = query.Convert<IReport, Report>().ToArray(),
                TotalRows = totalRow
            };
            return response;
        }
	
        FindReportTemplateResponse IReportBusiness.FindReportTemplate(FindReportTemplateRequest request)
        {
            var query = Repositories.ReportTemplate.Find();
            var totalRow = 0;

            // The ReportId filter and the ReportTemplateId filter combine with AND. If both are
            // null, all templates are returned.
            if (request.ReportId != null)
            {
                query = query.Where(r => r.ReportId.Equals(request.ReportId.Value));
            }
            if (request.ReportTemplateId != null)
            {
                query = query.Where(r => r.Id.Equals(request.ReportTemplateId.Value));
            }

            if (request.Paging != null)
            {
                totalRow = query.Count();
                query = query.Skip(request.Paging.Skip).Take(request.Paging.Take);
            }
           
            //Project and create response
            var response = new FindReportTemplateResponse()
            {
                Success = true,
                ReportTemplates = query.Convert<IReportTemplate, ReportTemplate>().ToArray(),
                TotalRows = totalRow
            };
            return response;
        }

        FindReportTemplateSummaryResponse IReportBusiness.FindReportTemplateSummary(FindReportTemplateSummaryRequest request)
        {
            // The projection runs before filtering, and it copies each template's ReportId into
            // the summary's ReportTypeId. The ReportTypeId filter below therefore compares against
            // that ReportId.
            IQueryable<ReportTemplateSummary> query = Repositories.ReportTemplate.Find().Select(t => new ReportTemplateSummary() { Id = t.Id, CreatedBy = t.CreatedBy, CreatedDate = t.CreatedDate, IsDefaultReport = t.IsDefaultReport, IsSystem = t.IsSystem, ReportName = t.ReportName, ReportDescription = t.ReportDescription, ReportTypeId = t.ReportId, UpdatedBy = t.UpdatedBy, UpdatedDate = t.UpdatedDate });

            var totalRow = 0;

            if (request.ReportTypeId != null)
            {
                query = query.Where(r => r.ReportTypeId.Equals(request.ReportTypeId.Value));
            }

            if (request.Paging != null)
            {
                // As in the other finders, the count is taken before paging, and TotalRows stays 0
                // when Paging is null.
                totalRow = query.Count();
                query = query.Skip(request.Paging.Skip).Take(request.Paging.Take);
            }
           
            //Project and create response
            var response = new FindReportTemplateSummaryResponse()
            {
                Success = true,
                ReportTemplates = query.Convert<ReportTemplateSummary, ReportTemplateSummary>().ToArray(),
                TotalRows = totalRow
            };
            return response;
        }
        
        AddReportTemplateResponse IReportBusiness.AddReportTemplate(AddReportTemplateRequest request)
        {
            IApplicationSession session;
            // The session returned here opens the unit of work, so the session check happens
            // before any validation or registration.
            SessionHelper.ValidateSession(request, out session);
            using (var uow = new UnitOfWork(session))
            {

                //Validate input
                request.ReportTemplate.EnsureFieldValid();

                // ReportTemplateValidator runs after the field checks. ProcessAddReportTemplate
                // repeats EnsureFieldValid on the same DTO.
                var validator = new ReportTemplateValidator();
                validator.Validate(request.ReportTemplate);

                // Only registers the insert on the unit of work; the Commit call below comes after
                // it.
                ProcessAddReportTemplate(request, uow);

                //Commit the uow
                uow.Commit();

                //Create response
                var response = new AddReportTemplateResponse()
                {
                    Success = true
                };
                return response;
            }
        }

        UpdateReportTemplateResponse IReportBusiness.UpdateReportTemplate(UpdateReportTemplateRequest request)
        {
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);
            using (var uow = new UnitOfWork(session))
            {

                //Validate input
                request.ReportTemplate.EnsureFieldValid();

                var validator = new ReportTemplateValidator();
                validator.Validate(request.ReportTemplate);

                // Registers the converted template as changed; the Commit below follows it.
                ProcessUpdateReportTemplate(request, uow);

                //Commit the uow
                uow.Commit();

                //Create response
                var response = new UpdateReportTemplateResponse()
                {
                    Success = true
                };
                return response;
            }
        }

        DeleteReportTemplateResponse IReportBusiness.DeleteReportTemplate(DeleteReportTemplateRequest request)
        {
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);
            using (var uow = new UnitOfWork(session))
            {

				var validator = new DeleteReportTemplateValidator();
				// FirstOrDefault yields null when the id matches no template. That result, found
				// or null, goes to DeleteReportTemplateValidator unchanged.
				var reportTemplate = Repositories.ReportTemplate.Find().FirstOrDefault(r => r.Id.Equals(request.ReportTemplateId));
				validator.Validate(reportTemplate);
                // The removal is registered only after validation returns, and Commit is called
                // right after it.
                uow.RegisterRemoved(reportTemplate, Repositories.ReportTemplate);
                uow.Commit();

                var response = new DeleteReportTemplateResponse()
                {
                    Success = true
                };
                return response;
            }
        }


        SetAsDefaultReportTemplateResponse IReportBusiness.SetAsDefaultReportTemplate(SetAsDefaultReportTemplateRequest request)
        {
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);
            using (var uow = new UnitOfWork(session))
            {
                var reportTemplate = Repositories.ReportTemplate.Find().FirstOrDefault(r => r.Id.Equals(request.ReportTemplateId));
                // An unknown id returns a failed response with an empty array instead of throwing.
                // Nothing is registered or committed.
                if (reportTemplate == null)
                {
                    return new SetAsDefaultReportTemplateResponse()
                    {
                        Success = false,
                        Message = "Report template could not be found.",
                        ReportTemplates = new ReportTemplate[0]
                    };
                }
                // Collects every template whose default flag is changed, so the response lists
                // exactly what was modified.
                var reportTemplates = new List<IReportTemplate>();
                // If the template is already the default, nothing is registered and Commit is not
                // called. The response is then Success with an empty array.
                if (!reportTemplate.IsDefaultReport)
	            {
                    // Only templates of the same report lose the flag. For example, if report 7
                    // has default template A and template B, choosing B clears A and sets B, and
                    // the response lists [A, B].
                    var templates = Repositories.ReportTemplate.Find().Where(r => r.IsDefaultReport && r.ReportId == reportTemplate.ReportId);
                    foreach (var template in templates)
            {
                        template.IsDefaultReport = false;
                        uow.RegisterChanged(template, Repositories.ReportTemplate);
                        reportTemplates.Add(template);
                    }
                    reportTemplate.IsDefaultReport = true; 
                    reportTemplates.Add(reportTemplate);
                    uow.RegisterChanged(reportTemplate, Repositories.ReportTemplate);
                    // Commit is called only in this branch, after all flag changes are registered,
                    // so the clearing and the setting are committed together.
                    uow.Commit();
	            }
                var response = new SetAsDefaultReportTemplateResponse()
                {
                    Success = true,
                    ReportTemplates = reportTemplates.Convert<IReportTemplate, ReportTemplate>().ToArray()
                };
                return response;
            }
        }       

        /// <summary>
        /// Turns the request DTO into a new domain ReportTemplate and registers it for insertion on
        /// the caller's unit of work. It leaves committing to the caller.
        /// </summary>
        private void ProcessAddReportTemplate(AddReportTemplateRequest request, UnitOfWork uow)
        {
            //Validate input
            request.ReportTemplate.EnsureFieldValid();

            //Transform
            var reportTemplate = CreateNewReportTemplate(request.ReportTemplate);

            //Register for insert
            
            uow.RegisterNew(reportTemplate, Repositories.ReportTemplate);

        }

        /// <summary>
        /// Builds a fresh domain object and fills it from the DTO through Convert; the repository
        /// is not read.
        /// </summary>
        private IReportTemplate CreateNewReportTemplate(ReportTemplate source)
        {
            var reportTemplate = new Qualetec.DorlaBex.Domain.DomainObjects.ReportTemplate();
            source.Convert(reportTemplate);
            return reportTemplate;
        }

        /// <summary>
        /// Registers the converted template as changed on the caller's unit of work; the caller
        /// commits.
        /// </summary>
        private void ProcessUpdateReportTemplate(UpdateReportTemplateRequest request, UnitOfWork uow)
        { 
            //Validate input
            request.ReportTemplate.EnsureFieldValid();

            //Transform
            var reportTemplate = GetReportTemplateToUpdate(request.ReportTemplate);

            //Register for update
            uow.RegisterChanged(reportTemplate, Repositories.ReportTemplate);

        }

        /// <summary>
        /// The object registered for update is newly created and filled only from the request DTO
        /// through Convert. It is not loaded from the repository, so only the values the DTO
        /// supplies are carried into the update.
        /// </summary>
        private IReportTemplate GetReportTemplateToUpdate(ReportTemplate source)
        {
            IReportTemplate reportTemplate = new Qualetec.DorlaBex.Domain.DomainObjects.ReportTemplate();
            source.Convert(reportTemplate);
            return reportTemplate;
        }

    }
}
