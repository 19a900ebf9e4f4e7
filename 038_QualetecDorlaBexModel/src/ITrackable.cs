/*
 * Reports the members changed on an object and resets its tracked state; the list type matches
 * what both Audit methods accept.
 */
using System.Collections.Generic;

namespace Qualetec.DorlaBex.Model
{
    public interface ITrackable
    {
        List<IModifiedMemberInfo> GetModifiedMembers();
        void ResetObjectState();
    }
}
