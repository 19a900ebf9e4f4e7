/*
 * Sends a customer with a nested phone, a nested address and a fractional credit limit through
 * AddCustomer, then reads it back by code through FindCustomer. The checks show that the id, the
 * nested values and the exact decimal come back unchanged over the service channel.
 */
using System;
using System.Linq;
using Qualetec.ComplextType;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Tests.Support;
using Xunit;

namespace Qualetec.Tests.Server
{
    public class WireTests
    {
        [Fact]
        public void ACustomerGraphCrossesTheChannelBothWays()
        {
            TestServer.SignInAdministrator();
            var customer = (Customer)Customer.CreateNew();
            // A W followed by eight random hex characters makes the code lookup match this
            // customer alone, and Single fails if any other customer matches.
            customer.CustomerCode = "W" + Guid.NewGuid().ToString("N").Substring(0, 8);
            customer.CustomerName = "Wire Motors";
            customer.Mobile = new Phone { AreaCode = "021", Number = "5551234" };
            customer.PhysicalAddress = new Address { Street = "1 Main Rd", City = "Napier", Postcode = "4110", CountryId = 183 };
            // The amount has cents, so the final check shows the decimal comes back exactly rather
            // than rounded.
            customer.CreditLimit = 1500.50m;

            var added = Agent.AccountReceivableService.AddCustomer(new AddCustomerRequest { Customers = new[] { customer } });
            Assert.True(added.Success, added.Message);

            var found = Agent.AccountReceivableService.FindCustomer(new FindCustomerRequest { CustomerCode = customer.CustomerCode }).Customers.Single();
            Assert.Equal(customer.Id, found.Id);
            Assert.Equal("5551234", found.Mobile.Number);
            Assert.Equal("Napier", found.PhysicalAddress.City);
            Assert.Equal(183, found.PhysicalAddress.CountryId);
            Assert.Equal(1500.50m, found.CreditLimit);
        }
    }
}
