/*
 * Declares four request-reply WCF operations to find, acquire, release and release all record
 * locks. ICompanyService inherits all four.
 */
using System.ServiceModel;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Service.Contracts
{
    [ServiceContract]
    public interface IRecordLockService
    {
        [OperationContract]
        FindRecordLockResponse FindRecordLock(FindRecordLockRequest request);

        [OperationContract]
        RecordLockResponse AcquireLock(RecordLockRequest request);

        /// <summary>
        /// ReleaseLock and ReleaseAllLock take different request types, so releasing one lock and
        /// releasing all locks are separate calls.
        /// </summary>
        [OperationContract]
        RecordReleaseLockResponse ReleaseLock(RecordReleaseLockRequest request);

        [OperationContract]
        RecordReleaseAllLockResponse ReleaseAllLock(RecordReleaseAllLockRequest request);
    }
}
