/*
 * Handles GST code lookup, creation, modification and deletion behind the IGstBusiness interface.
 * Mutating calls validate the request session, open a UnitOfWork and field-check each DTO. They
 * copy each DTO with SetGst onto a new or loaded domain GstCode and register it, then commit once
 * after the loop. Add and update responses carry only the success flag, not the stored records.
 * Delete loads the code by id and throws when it is absent.
 */
using System;
using System.Linq;
using Qualetec.DorlaBex.Business.Contract;
using Qualetec.DorlaBex.Domain.DomainObjects;
using Qualetec.DorlaBex.DomainConverter;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Repository.Loader;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Exceptions;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Validation;
using GstCode = Qualetec.DorlaBex.Service.Common.DTO.GstCode;

namespace Qualetec.DorlaBex.Business
{
	/// <summary>
	/// Business methods to handle Gst
	/// </summary>
	public class GstBusiness : IGstBusiness
	{
		/// <summary>
		/// Finds Gst.
		/// </summary>
		FindGstResponse IGstBusiness.FindGst(FindGstRequest request)
		{
			// Records are converted to DTOs with ConvertGsts before being returned.
			var results = Repositories.GstRepository.FindGst(request);

			var response = new FindGstResponse
								{
									Gsts = results.Records.ConvertGsts().ToArray(),
									Success = true,
								};

			return response;
		}

		/// <summary>
		/// Create a new Gst.
		/// </summary>
		AddGstResponse IGstBusiness.AddGst(AddGstRequest request)
		{
			IApplicationSession applicationSession;
			request.ValidateSession(out applicationSession);

			using (var uow = new UnitOfWork(applicationSession))
			{
				var gstRepository = Repositories.GstRepository;

				foreach (var source in request.Gsts)
				{
					// Only field-level checks run here; no separate validator is applied to GST
					// codes.
					source.EnsureFieldValid();

					// SetGst copies the caller's Id, so the new domain object keeps the Id
					// supplied in the request.
					var destination = CreateNewGst(source);
					uow.RegisterNew(destination, gstRepository);
				}

				// A single commit after the loop covers every registered code; an exception inside
				// the loop means it is never reached.
				uow.Commit();

				var response = new AddGstResponse
								{
									Success = true,
								};

				return response;
			}
		}

		/// <summary>
		/// Modify a Gst.
		/// </summary>
		UpdateGstResponse IGstBusiness.UpdateGst(UpdateGstRequest request)
		{
			IApplicationSession applicationSession;
			request.ValidateSession(out applicationSession);

			using (var uow = new UnitOfWork(applicationSession))
			{
				var gstRepository = Repositories.GstRepository;

				foreach (var source in request.Gsts)
				{
					source.EnsureFieldValid();

					// Throws RecordNotFoundException when no stored code matches the DTO's Id.
					var destination = GetGstToUpdate(source);

					uow.RegisterChanged(destination, gstRepository);
				}

				uow.Commit();

				var response = new UpdateGstResponse
							{
								Success = true,
							};

				return response;
			}
		}

		/// <summary>
		/// Delete a Gst.
		/// </summary>
		DeleteGstResponse IGstBusiness.DeleteGst(DeleteGstRequest request)
		{
			IApplicationSession applicationSession;
			request.ValidateSession(out applicationSession);

			using (var uow = new UnitOfWork(applicationSession))
			{
				// Looks the code up by GstId; a missing record raises ArgumentException here,
				// while update raises RecordNotFoundException.
				var findGstRequest = new FindGstRequest() { GstId = request.GstId };
				var findGstResponse = Repositories.GstRepository.FindGst(findGstRequest).Records.FirstOrDefault();
				if (findGstResponse == null)
				{
					throw new ArgumentException("Record not found");
				}

				// The loaded domain instance, not a new object, is registered for removal.
				uow.RegisterRemoved(findGstResponse, Repositories.GstRepository);

				uow.Commit();

				var response = new DeleteGstResponse
				{
					Success = true,
				};

				return response;
			}
		}

		/// <summary>
		/// Creates a new Gst.
		/// </summary>
		private IGstCode CreateNewGst(GstCode source)
		{
			var destination = new DorlaBex.Domain.DomainObjects.GstCode();
			SetGst(source, destination);
			return destination;
		}

		/// <summary>
		/// Gets a Gst for Updating.
		/// </summary>
		private IGstCode GetGstToUpdate(GstCode source)
		{
			// Uses the same id lookup as delete, taking the first matching record.
			var findGstRequest = new FindGstRequest() { GstId = source.Id };
			var destination = Repositories.GstRepository.FindGst(findGstRequest).Records.FirstOrDefault();
			if (destination == null)
			{
				throw new RecordNotFoundException("Gst could not be found");
			}

			SetGst(source, destination);

			return destination;
		}

		/// <summary>
		/// Sets the Gst properties.
		/// </summary>
		private void SetGst(GstCode source, IGstCode destination)
		{
			// All eight fields are overwritten, including Id, rate and both tax account ids; on
			// update the Id written back equals the one used for the lookup.
			destination.Id = source.Id;
			destination.Code = source.Code;
			destination.Description = source.Description;
			destination.GstType = source.GstType;
			destination.Rate = source.Rate;
			destination.ReportOnGstReturn = source.ReportOnGstReturn;
			destination.TaxCollectedAccountId = source.TaxCollectedAccountId;
			destination.TaxPaidAccountId = source.TaxPaidAccountId;
		}
	}
}
