/*
 * Declares record-lock operations: finding a lock, acquiring one, releasing one and releasing all,
 * each through its own request and response.
 */
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Business.Contract
{
    public interface IRecordLockBusiness
    {
        FindRecordLockResponse FindRecordLock(FindRecordLockRequest request);
        RecordLockResponse AcquireLock(RecordLockRequest request);
        RecordReleaseLockResponse ReleaseLock(RecordReleaseLockRequest request);
        RecordReleaseAllLockResponse ReleaseAllLock(RecordReleaseAllLockRequest request);
    }
}
