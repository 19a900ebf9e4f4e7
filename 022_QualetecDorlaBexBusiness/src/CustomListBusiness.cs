/*
 * Reads custom list types and custom lists and adds, updates and deletes custom lists, all through
 * explicit ICustomListBusiness members. The two find methods pass straight to the repositories and
 * convert the domain records they get back into DTOs. The add, update and delete methods validate
 * the request's session and open a UnitOfWork with it. Each then lets a private Process helper
 * register one entity with that unit of work, and commits the unit of work itself afterwards. A
 * delete that cannot go ahead is reported through a success flag and message rather than an
 * exception.
 */
using System.Linq;
using System.Text;
using Qualetec.DorlaBex.Business.Contract;
using Qualetec.DorlaBex.Domain.DomainObjects;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository;
using Qualetec.DorlaBex.Repository.Loader;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Validation;
using CustomList = Qualetec.DorlaBex.Service.Common.DTO.CustomList;

namespace Qualetec.DorlaBex.Business
{
    public class CustomListBusiness : ICustomListBusiness
    {
        /// <summary>
        /// The request is not read; every custom list type returned by the repository's
        /// parameterless Find is converted and sent back.
        /// </summary>
        FindCustomListTypeResponse ICustomListBusiness.FindCustomListType(FindCustomListTypeRequest request)
        {
            var customListTypes = Repositories.CustomListType.Find();
            return new FindCustomListTypeResponse()
                       {
                           Success = true,
                           CustomListTypes = Helper.Convert<ICustomListType, Service.Common.DTO.CustomListType>(customListTypes).ToArray()
                       };
        }

        /// <summary>
        /// Filtering is left to the repository, which receives the whole request; only the Records
        /// of its result are converted to DTOs.
        /// </summary>
        FindCustomListResponse ICustomListBusiness.FindCustomList(FindCustomListRequest request)
        {
            var customList = Repositories.CustomList.FindCustomList(request);
            return new FindCustomListResponse()
                       {
                           Success = true,
                           CustomList = Helper.Convert<ICustomList, CustomList>(customList.Records).ToArray()
                       };
        }

        AddCustomListResponse ICustomListBusiness.AddCustomList(AddCustomListRequest request)
        {
            //validate session key and find session
            IApplicationSession session;
            // The session obtained here is what the unit of work below is constructed with, so
            // validation must come first.
            SessionHelper.ValidateSession(request, out session);
            //start unit of work to save data
            using (UnitOfWork uow = new UnitOfWork(session))
            {
                ProcessAddCustomList(request, uow);

                // Commit is reached only when ProcessAddCustomList returns normally; an exception
                // from validation or number parsing leaves the using block without committing.
                uow.Commit();

                //return response
                return new AddCustomListResponse()
                {
                    Success = true
                };
            }
        }

        UpdateCustomListResponse ICustomListBusiness.UpdateCustomList(UpdateCustomListRequest request)
        {
            //validate session key and find session
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);
            //start unit of work to save data
            using (UnitOfWork uow = new UnitOfWork(session))
            {
                // As with add, an exception from validation skips the commit below.
                ProcessUpdateCustomList(request, uow);

                uow.Commit();

                //return response
                return new UpdateCustomListResponse()
                {
                    Success = true
                };
            }
        }

        DeleteCustomListResponse ICustomListBusiness.DeleteCustomList(DeleteCustomListRequest request)
        {
            //validate session key and find session
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);
            //start unit of work to save data
            using (UnitOfWork uow = new UnitOfWork(session))
            {
                string message = "";
                // The commit below runs even when success is false; in that case
                // ProcessDeleteCustomList registered no removal.
                var success = ProcessDeleteCustomList(request, uow, out message);

                uow.Commit();

                //return response
                return new DeleteCustomListResponse
                           {
                               Success = success,
                               Message = message
                           };
            }
        }

        #region Internal Utility Methods

        /// <summary>
        /// Finds the list by Id among all lists returned by Find and registers it for removal only
        /// when it exists and is not a system list. For example, an Id matching a list whose
        /// IsSystem is true yields false with "System custom list cannot be deleted." and registers
        /// nothing.
        /// </summary>
        private bool ProcessDeleteCustomList(DeleteCustomListRequest request, UnitOfWork uow, out string message)
        {
            message = "";
            //firstly find if there is no record on database
            ICustomList customList = Repositories.CustomList.Find().FirstOrDefault(cl => cl.Id.Equals(request.Id));

            if (customList == null)
            {
                message = "Custom list not found";
                return false;
            }

            if (customList.IsSystem)
            {
                message = "System custom list cannot be deleted.";
                return false;
            }
            uow.RegisterRemoved(customList, Repositories.CustomList);

            return true;
        }

        private void ProcessAddCustomList(AddCustomListRequest request, UnitOfWork uow)
        {
            var customListRepository = Repositories.CustomList;

            ValidationHelper.EnsureFieldValid(request.CustomList);

            var customList = CreateNewCustomList(request.CustomList);

            uow.RegisterNew(customList, customListRepository);
        }

        private ICustomList CreateNewCustomList(CustomList source)
        {
            var customList = new Domain.DomainObjects.CustomList();

            // Fields are copied from the DTO first, so the CustomListId assigned next replaces
            // whatever the conversion put there.
            Helper.Convert(source, customList);
            // The repository supplies the next number as a string; a value that is not an integer
            // makes int.Parse throw a FormatException before anything is registered.
            customList.CustomListId = int.Parse(Repositories.CustomList.NextNumber());
            return customList;
        }

        private void ProcessUpdateCustomList(UpdateCustomListRequest request, UnitOfWork uow)
        {
            ValidationHelper.EnsureFieldValid(request.CustomList);

            var customList = GetCustomListToUpdate(request.CustomList);

            uow.RegisterChanged(customList, Repositories.CustomList);
        }

        /// <summary>
        /// Builds a fresh domain object from the DTO instead of loading the stored record, so the
        /// entity registered as changed carries only the values present in the request. No
        /// repository lookup takes place.
        /// </summary>
        private ICustomList GetCustomListToUpdate(CustomList source)
        {
            ICustomList target = new Domain.DomainObjects.CustomList();
            Helper.Convert(source, target);

            return target;
        }
        #endregion
    }
}
