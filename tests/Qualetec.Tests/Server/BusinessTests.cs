/*
 * Runs business rules on the shared test server, signed in as the administrator: login refusals
 * for an inactive user and for a missing licence, invoice totals and GST from line items, and
 * invoice numbering from its number setting. When a test changes shared state (the licences, the
 * company tax rate or the invoice number setting), it puts the old value back in a finally block
 * so later tests see the server as before. AddCustomer, AddInvoice and Line build the records each
 * test needs, using random codes so repeated runs do not clash.
 */
using System;
using System.Linq;
using Qualetec.DorlaBex.Business.Loader;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Repository;
using Qualetec.DorlaBex.Repository.Loader;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Tests.Support;
using TordeMex;
using Xunit;

namespace Qualetec.Tests.Server
{
    public class BusinessTests
    {
        [Fact]
        public void LoginIsRefusedWithoutAStoredLicenceAndForAnInactiveUser()
        {
            TestServer.SignInAdministrator();
            var user = UserCredential.CreateNew();
            // The random suffix keeps each run's user name unique.
            user.UserName = "idle" + Guid.NewGuid().ToString("N").Substring(0, 8);
            user.Password = "pw";
            user.FirstName = "Idle";
            user.LastName = "User";
            user.UserTypeId = (int)UserType.General;
            user.IsActive = false;
            var added = Agent.SecurityService.AddUser(new AddUserRequest { User = user });
            Assert.True(added.Success, added.Message);

            // The inactive user is refused with no session issued, even though the password is
            // right.
            var inactive = Agent.SecurityService.Login(new LoginRequest { UserName = user.UserName, Password = "pw", SessionType = (int)SessionType.Desktop });
            Assert.False(inactive.Success);
            Assert.Equal("InActive", inactive.Message);
            Assert.Equal(Guid.Empty, inactive.SessionId);

            // The shared server holds a licence: take it away for this one call and put it back.
            var repository = Repositories.LicenseRepository;
            // The same licence objects are kept so they can be registered as new again in the
            // finally block.
            var stored = repository.Find().ToList();
            Assert.NotEmpty(stored);
            using (var unit = new UnitOfWork())
            {
                stored.ForEach(l => unit.RegisterRemoved(l, repository));
                unit.Commit();
            }
            try
            {
                // Login is called on the business layer itself rather than through Agent.
                var response = BusinessServices.UserCredentialBusiness.Login(new LoginRequest { UserName = "Administrator", Password = "admin", SessionType = (int)SessionType.Desktop });
                Assert.False(response.Success);
                Assert.Equal("No license found", response.Message);
                Assert.Equal(LicenseValidationType.UnknownWrongLicense, response.ValidationResult);
                Assert.Equal(Guid.Empty, response.SessionId);
            }
            finally
            {
                using (var unit = new UnitOfWork())
                {
                    stored.ForEach(l => unit.RegisterNew(l, repository));
                    unit.Commit();
                }
            }
            // Checks that the restore put back as many licences as were removed.
            Assert.Equal(stored.Count, repository.Find().Count());
        }

        [Fact]
        public void AnInvoiceTakesItsTotalsAndGstFromItsLineItemsAtTheCompanyTaxRate()
        {
            TestServer.SignInAdministrator();
            var company = Agent.CompanyService.GetCompanyInformation(new CompanyInfoRequest()).CompanyInfo;
            var rate = company.TaxRate;
            // A rate of 15 makes the GST figures round: 15% of 90 is 13.50, and an inclusive 115
            // splits into 100 plus 15.
            company.TaxRate = 15m;
            Assert.True(Agent.CompanyService.UpdateCompany(new UpdateCompanyRequest { CompanyInfo = company }).Success);
            try
            {
                var invoice = AddInvoice(AddCustomer());
                var lines = new[]
                {
                    Line(invoice.Id, 2m, 50m, TaxType.Taxable, 10m),               // 90.00 + 13.50 GST
                    Line(invoice.Id, 1m, 115m, TaxType.Inclusive, null),           // 100.00 + 15.00 GST
                    Line(invoice.Id, 1m, 20m, TaxType.None, null),                 // 20.00, exempt
                    Line(invoice.Id, 1m, 999m, TaxType.Taxable, null, LineItemSubType.TextHeader),
                };
                var added = Agent.LineItemService.AddLineItem(new AddLineItemRequest { LineItems = lines });
                Assert.True(added.Success, added.Message);

                var found = Agent.AccountReceivableService.FindInvoice(new FindInvoiceRequest { InvoiceIds = new[] { invoice.Id } }).Invoices.Single();
                // The header line's 999 counts toward neither total: the subtotal is 90 + 100 + 20
                // = 210, the GST is 13.50 + 15.00 = 28.50, and together they make 238.50.
                Assert.Equal(210m, Math.Round(found.Subtotal, 2));
                Assert.Equal(28.5m, Math.Round(found.TaxTotal, 2));
                Assert.Equal(238.5m, Math.Round(found.Subtotal + found.TaxTotal, 2));

                // A bought line's GST is that of its whole quantity too: two at a cost of 50.00 give 15.00.
                var order = Client.PurchasingTests.NewOrder(Client.PurchasingTests.NewSupplier("Taxed Parts").Id, "PO-T1", PurchaseOrderStatus.Open);
                // Line sets the unit cost to half the sell price, so a sell of 100 gives the cost
                // of 50 that the comment above relies on.
                var bought = Line(order.Id, 2m, 100m, TaxType.Taxable, null);
                bought.LineItemType = (int)LineItemType.PurchaseOrder;
                Assert.True(Agent.LineItemService.AddLineItem(new AddLineItemRequest { LineItems = new[] { bought } }).Success);
                Assert.Equal(15m, Agent.LineItemService.FindLineItem(new FindLineItemRequest { ActionId = order.Id }).LineItems.Single().TaxAmount);
            }
            finally
            {
                company.TaxRate = rate;
                Agent.CompanyService.UpdateCompany(new UpdateCompanyRequest { CompanyInfo = company });
            }
        }

        [Fact]
        public void TheInvoiceNumberSettingGivesTheNextInvoiceNumber()
        {
            TestServer.SignInAdministrator();
            var customer = AddCustomer();
            var first = AddInvoice(customer).InvoiceNumber;
            var second = AddInvoice(customer).InvoiceNumber;
            var setting = InvoiceSetting();
            // The setting's NextNumber, as read back, matches the last number issued. So the
            // second invoice ends with it and the first with one less, for example 42 and 41.
            Assert.EndsWith(setting.NextNumber.ToString(), second);
            Assert.EndsWith((setting.NextNumber - 1).ToString(), first);
            Assert.Equal(first.Length, second.Length);

            var length = setting.Length;
            // Adding three to the length widens the next number by exactly three characters, while
            // the count still carries on from the previous number.
            setting.Length = length + 3;
            Assert.True(Agent.PreferenceService.UpdateNumberSetting(new UpdateNummberSettingRequest { NumberSettings = new[] { setting } }).Success);
            try
            {
                var third = AddInvoice(customer).InvoiceNumber;
                Assert.Equal(second.Length + 3, third.Length);
                Assert.EndsWith((setting.NextNumber + 1).ToString(), third);
                Assert.Equal(setting.NextNumber + 1, InvoiceSetting().NextNumber);
            }
            finally
            {
                setting.Length = length;
                Agent.PreferenceService.UpdateNumberSetting(new UpdateNummberSettingRequest { NumberSettings = new[] { setting } });
            }
        }

        /// <summary>
        /// Single throws unless exactly one setting has the Invoice key.
        /// </summary>
        static NumberSetting InvoiceSetting()
        {
            return Agent.PreferenceService.FindNumberSetting(new FindNumberSettingRequest { Keys = new[] { "Invoice" } }).NumberSettings.Single();
        }

        static Customer AddCustomer()
        {
            var customer = (Customer)Customer.CreateNew();
            customer.CustomerCode = "B" + Guid.NewGuid().ToString("N").Substring(0, 8);
            customer.CustomerName = "Business Motors " + customer.CustomerCode;
            var added = Agent.AccountReceivableService.AddCustomer(new AddCustomerRequest { Customers = new[] { customer } });
            Assert.True(added.Success, added.Message);
            return customer;
        }

        static Invoice AddInvoice(Customer customer)
        {
            var invoice = Invoice.CreateNew(InvoiceType.Invoice);
            // The placeholder is replaced by a number the server generates from the invoice
            // setting, which is why the invoice is read back after the add.
            invoice.InvoiceNumber = "<<Generated>>";
            invoice.CustomerId = customer.Id;
            invoice.InvoiceTo = customer.Id;
            invoice.InvoiceDate = invoice.DueDate = DateTime.Today;
            // The first payment term returned by the server is used.
            invoice.PaymentTermId = Agent.AccountReceivableService.FindPaymentTerm(new FindPaymentTermRequest()).PaymentTerms.First().Id;
            var added = Agent.AccountReceivableService.AddInvoice(new AddInvoiceRequest { Invoice = invoice });
            Assert.True(added.Success, added.Message);
            return Agent.AccountReceivableService.FindInvoice(new FindInvoiceRequest { InvoiceIds = new[] { invoice.Id } }).Invoices.Single();
        }

        /// <summary>
        /// Only the values a test varies are parameters; the cost is always half the sell price and
        /// the description names the sub type.
        /// </summary>
        static LineItem Line(Guid invoiceId, decimal quantity, decimal unitSell, TaxType taxType, decimal? discount, LineItemSubType subType = LineItemSubType.Custom)
        {
            var line = LineItem.CreateNew();
            line.ActionId = invoiceId;
            line.LineItemType = (int)LineItemType.Invoice;
            line.LineItemSubType = (int)subType;
            line.ProductDescription = subType + " line";
            line.Quantity = quantity;
            line.UnitSell = unitSell;
            line.UnitCost = unitSell / 2;
            line.Discount = discount;
            line.TaxType = (int)taxType;
            return line;
        }
    }
}
