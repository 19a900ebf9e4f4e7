/*
 * Manages edit locks on records through the Lock repository. Each lock is keyed by the record's
 * Guid and owned by the user who created it. Acquire, release and release-all first validate the
 * caller's session to get the user id. They then read the existing locks and, when a change is
 * needed, register it in a UnitOfWork and commit. A repeated acquire by the lock's owner reports
 * the lock as applied without writing again. Find takes no session and returns the first matching
 * lock or null.
 */
using System;
using System.Linq;
using Qualetec.DorlaBex.Business.Contract;
using Qualetec.DorlaBex.Domain.DomainObjects;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Repository.Loader;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Business
{
    public class RecordLockBusiness : IRecordLockBusiness
    {
        #region IRecordLockBusiness Members

        FindRecordLockResponse IRecordLockBusiness.FindRecordLock(FindRecordLockRequest request)
        {
            // An empty Guid is treated as a missing id and rejected before any query runs.
            if (request.RecordId.Equals(Guid.Empty))
                throw new ArgumentNullException("RecordId");


            var query = Repositories.Lock.Find();
            query = query.Where(rl => rl.LockId == request.RecordId);
            var response = new FindRecordLockResponse {Success = true};
            // The filtered domain locks are converted to service DTOs and the first is taken.
            // RecordLock is null when no lock exists for the id, while Success stays true.
            response.RecordLock =
                Qualetec.DorlaBex.Service.Common.Helper.Convert<ILock, Qualetec.DorlaBex.Service.Common.DTO.Lock>(query).FirstOrDefault();
            return response;
        }


        RecordLockResponse IRecordLockBusiness.AcquireLock(RecordLockRequest request)
        {
            if (request.RecordLockId.Equals(Guid.Empty))
                throw new ArgumentNullException("RecordLockId");

            var exisitngLock =
                Repositories.Lock.Find().FirstOrDefault(r => r.LockId == request.RecordLockId);

            IApplicationSession session = null;
            // The session obtained here supplies the UserId that decides below whether an existing
            // lock belongs to the caller.
            SessionHelper.ValidateSession(request, out session);

            if (exisitngLock != null)
            {
                // If another user holds the lock, the response has LockApplied false, the holder's
                // first and last name and the lock's creation date. The name is empty when no
                // credential record is found for the holder.
                if (exisitngLock.CreatedBy != session.UserId)
                {
                    var lockByUser = Repositories.UserCredentialRepository.FindUser(
                        new FindUserCredentialRequest { UserId = exisitngLock.CreatedBy }).Records.
                        FirstOrDefault();
                    var lockResponse = new RecordLockResponse
                    {
                        Success = true,
                        LockApplied = false,
                        LockedBy = lockByUser != null ? string.Format("{0} {1}", lockByUser.FirstName, lockByUser.LastName) : string.Empty,
                        LockedAt = exisitngLock.CreatedDate
                    };

                    return lockResponse;
                }
                else
                    return new RecordLockResponse {Success = true, LockApplied = true};
            }
            else
            {
                // When no lock exists, a new Lock carrying only the record id is saved on Commit,
                // and the caller is told the lock was applied.
                using (var uOW = new UnitOfWork(session))
                {
                    uOW.RegisterNew(new Lock { LockId = request.RecordLockId }, Repositories.Lock);
                    uOW.Commit();

                    return new RecordLockResponse {Success = true, LockApplied = true};
                }
            }
        }

        RecordReleaseLockResponse IRecordLockBusiness.ReleaseLock(RecordReleaseLockRequest request)
        {
            if (request.RecordLockId.Equals(Guid.Empty))
                throw new ArgumentNullException("RecordLockId");


            IApplicationSession session = null;
            SessionHelper.ValidateSession(request, out session);

            using (var uOW = new UnitOfWork(session))
            {
                // The match requires both the record id and the current user as creator, so
                // another user's lock is left untouched. Success is true whether or not anything
                // was removed.
                var lockToBeRemoved =
                    Repositories.Lock.Find().FirstOrDefault(rl => rl.LockId == request.RecordLockId && rl.CreatedBy == session.UserId);
                if (lockToBeRemoved != null)
                {
                    uOW.RegisterRemoved(lockToBeRemoved, Repositories.Lock);
                    uOW.Commit();
                }
                var result = new RecordReleaseLockResponse {Success = true};
                return result;
            }
        }

        RecordReleaseAllLockResponse IRecordLockBusiness.ReleaseAllLock(RecordReleaseAllLockRequest request)
        {
            IApplicationSession session = null;
            SessionHelper.ValidateSession(request, out session);
            // All locks created by the session user are removed in a single commit. When there are
            // none, no unit of work is opened and the response still reports success.
            var locks = Repositories.Lock.Find().Where(rl => rl.CreatedBy == session.UserId);
            if (locks.Any())
            {
                using (var uOW = new UnitOfWork(session))
                {
                    ILockRepository lockRepository = Repositories.Lock;
                    foreach (var recordLock in locks)
                    {
                        uOW.RegisterRemoved(recordLock, lockRepository);
                    }
                    uOW.Commit();
                }
            }
            var result = new RecordReleaseAllLockResponse { Success = true };
            return result;
        }


        #endregion
    }
}
