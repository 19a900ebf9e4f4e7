/*
 * Shared base for the customer screens: it copies a Customer record field by field into the view's
 * customer, billing and contact-method sections and back again, loads a record by the view's
 * UniqueId, fills the finance summary, and publishes record-change notices. Customer must be set
 * before InitializeCustomer, InitializeCustomerFinanceSummary, ProcessDataTobeSaved or
 * NotifyChanged run, since each of them dereferences it. ProcessDataTobeSaved writes the view's
 * edits onto that same object, so the two copy methods are mirror images, and a field added to one
 * needs adding to the other.
 */
using System.Linq;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.View.Customer;

namespace Qualetec.Windows.Presenter.Customer
{
    using Customer = Qualetec.DorlaBex.Service.Common.DTO.Customer;

    public abstract class CustomerPresenter : ModePresenter<ICustomerView>
    {
        private CustomerCommandInfo commandInfo;

        protected CustomerPresenter(ICustomerView view, CustomerCommandInfo commandInfo) : base(view)
        {
            this.commandInfo = commandInfo;
        }

        /// <summary>
        /// The record being shown or edited; null until a subclass assigns it, and GetCustomer can
        /// hand back null.
        /// </summary>
        protected Customer Customer { get; set; }

        protected CustomerCommandInfo CommandInfo
        {
            get { return commandInfo; }
        }

        /// <summary>
        /// Copies the view's edits onto the existing Customer object, so any field not read here,
        /// Id among them, keeps the value it already had.
        /// </summary>
        protected override void ProcessDataTobeSaved()
        {
            Customer.CustomerCode = View.Customer.CustomerCode;
            Customer.CustomerName = View.Customer.CustomerName;
            Customer.Email = View.Customer.Email;
            Customer.Fax = View.Customer.Fax;
            Customer.Mobile = View.Customer.Mobile;
            Customer.PhoneHome = View.Customer.PhoneHome;
            Customer.PhoneWork = View.Customer.PhoneWork;
            Customer.PhysicalAddress = View.Customer.PhysicalAddress;
            Customer.PostalAddress = View.Customer.PostalAddress;
            Customer.PrimaryContactId = View.Customer.PrimaryContactId;
            Customer.Website = View.Customer.Website;
            Customer.IsActive = View.Customer.IsActive;
            // CreditOnHold on the view maps to CreditHold on the record; the names differ both
            // here and in InitializeCustomer.
            Customer.CreditLimit = View.BillingInfo.CreditLimit;
            Customer.CreditHold = View.BillingInfo.CreditOnHold;
            Customer.PaymentTermId = View.BillingInfo.PaymentTermId;
            Customer.PaymentMethodId = View.BillingInfo.PaymentMethodId;
            Customer.DefaultPricingLevel = View.BillingInfo.DefaultPricingLevel;
            Customer.PreferredContactType = View.ContactMethod.PreferredContactType;
            Customer.AllowEmail = View.ContactMethod.AllowEmail;
            Customer.AllowPhone = View.ContactMethod.AllowPhone;
            Customer.AllowMail = View.ContactMethod.AllowMail;
            Customer.AllowBulkEMail = View.ContactMethod.AllowBulkEMail;
            Customer.AllowFax = View.ContactMethod.AllowFax;
            Customer.AllowText = View.ContactMethod.AllowText;
        }

        /// <summary>
        /// Mirror of ProcessDataTobeSaved plus the Id, which flows only from the record to the
        /// view.
        /// </summary>
        protected void InitializeCustomer()
        {
            View.Customer.Id = Customer.Id;
            View.Customer.CustomerCode = Customer.CustomerCode;
            View.Customer.CustomerName = Customer.CustomerName;
            View.Customer.Email = Customer.Email;
            View.Customer.Fax = Customer.Fax;
            View.Customer.Mobile = Customer.Mobile;
            View.Customer.PhoneHome = Customer.PhoneHome;
            View.Customer.PhoneWork = Customer.PhoneWork;
            View.Customer.PhysicalAddress = Customer.PhysicalAddress;
            View.Customer.PostalAddress = Customer.PostalAddress;
            View.Customer.PrimaryContactId = Customer.PrimaryContactId;
            View.Customer.Website = Customer.Website;
            View.Customer.IsActive = Customer.IsActive;
            View.BillingInfo.CreditLimit = Customer.CreditLimit;
            View.BillingInfo.CreditOnHold = Customer.CreditHold;
            View.BillingInfo.PaymentTermId = Customer.PaymentTermId;
            View.BillingInfo.PaymentMethodId = Customer.PaymentMethodId;
            View.BillingInfo.DefaultPricingLevel = Customer.DefaultPricingLevel;
            View.ContactMethod.PreferredContactType = Customer.PreferredContactType;
            View.ContactMethod.AllowEmail = Customer.AllowEmail;
            View.ContactMethod.AllowPhone = Customer.AllowPhone;
            View.ContactMethod.AllowMail = Customer.AllowMail;
            View.ContactMethod.AllowBulkEMail = Customer.AllowBulkEMail;
            View.ContactMethod.AllowFax = Customer.AllowFax;
            View.ContactMethod.AllowText = Customer.AllowText;
        }

        protected void InitializeCustomerFinanceSummary()
        {
            // Keyed by the current Customer's Id, so the record must be loaded or created first.
            var finance = Agent.AccountReceivableService.FindFinanceSummary(new FindFinanceSummaryRequest
            {
                EntityId = Customer.Id
            });
            View.FinanceSummary.BalanceDueLevel1 = finance.FinanceSummary.BalanceDueLevel1;
            View.FinanceSummary.BalanceDueLevel2 = finance.FinanceSummary.BalanceDueLevel2;
            View.FinanceSummary.BalanceDueLevel3 = finance.FinanceSummary.BalanceDueLevel3;
            View.FinanceSummary.BalanceDueLevel4 = finance.FinanceSummary.BalanceDueLevel4;
            View.FinanceSummary.BalanceDueLevel5 = finance.FinanceSummary.BalanceDueLevel5;
            // TotalBalance is the sum of the five balance-due levels, e.g. 100 + 50 + 0 + 25 + 0
            // gives 175.
            View.FinanceSummary.TotalBalance = finance.FinanceSummary.BalanceDueLevel1 + finance.FinanceSummary.BalanceDueLevel2 +
                finance.FinanceSummary.BalanceDueLevel3 + finance.FinanceSummary.BalanceDueLevel4 + finance.FinanceSummary.BalanceDueLevel5;
            // The view's Sales figures take the summary's Transaction figures of the same period.
            View.FinanceSummary.SalesMonthToDate = finance.FinanceSummary.TransactionMonthToDate;
            View.FinanceSummary.SalesYearToDate = finance.FinanceSummary.TransactionYearToDate;
            View.FinanceSummary.SalesLastYear = finance.FinanceSummary.TransactionLastYear;
            View.FinanceSummary.SalesLifeTime = finance.FinanceSummary.TransactionLifeTime;
        }

        /// <summary>
        /// Loads by the view's UniqueId rather than by Customer, so it can run before Customer is
        /// set; it returns null after a failed call, which also shows a warning, or when no
        /// customer comes back.
        /// </summary>
        protected Customer GetCustomer()
        {
            var response = Agent.AccountReceivableService.FindCustomer(new FindCustomerRequest
            {
                CustomerId = View.UniqueId
            });
            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to load customer");
                return null;
            }
            // FirstOrDefault gives null on an empty list, and any extra matches are ignored.
            return response.Customers.FirstOrDefault();
        }

        protected void NotifyChanged(RecordState recordState)
        {
            // Publishes the current Customer as the only record of a change notice in the given
            // state, e.g. New after an add.
            ObserverHelper.GetEvent<RecordChangedEvent<Customer>>().Publish(
                new RecordChangedEventArgs<Customer>(new[] { Customer }, recordState));
        }
    }
}
