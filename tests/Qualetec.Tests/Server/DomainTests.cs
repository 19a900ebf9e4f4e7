/*
 * Checks change tracking on a Customer. After ResetObjectState the current values become the
 * originals. A member changed several times is reported once, with its first and last values, and
 * assigning a member its own value reports nothing. A second reset clears the list.
 */
using System.Linq;
using Qualetec.DorlaBex.Domain.DomainObjects;
using Qualetec.DorlaBex.Model;
using Xunit;

namespace Qualetec.Tests.Server
{
    public class DomainTests
    {
        [Fact]
        public void ChangeTrackingReportsEachModifiedMemberWithItsFirstValue()
        {
            var customer = new Customer { CustomerName = "Ann" };
            ITrackable tracked = customer;
            tracked.ResetObjectState();

            customer.CustomerName = "Bob";
            customer.CustomerName = "Cy";
            customer.Mobile = customer.Mobile;

            var changes = tracked.GetModifiedMembers();
            var change = Assert.Single(changes);
            Assert.Equal("CustomerName", change.Member);
            Assert.Equal("Ann", change.OriginalValue);
            Assert.Equal("Cy", change.CurrentValue);
            tracked.ResetObjectState();
            Assert.Empty(tracked.GetModifiedMembers());
        }
    }
}
