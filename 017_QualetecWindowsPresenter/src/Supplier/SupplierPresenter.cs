/*
 * Abstract base presenter for supplier forms that moves supplier data between a Supplier DTO, held
 * in the Supplier property, and the view's Supplier and BillingInfo sections. It loads the
 * supplier and its finance summary through the account payable service agent, and announces record
 * changes to observers. Subclasses must assign Supplier, for example from GetSupplier, before
 * calling the mapping, finance or notify methods, because each of them dereferences it.
 */
using System.Linq;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.Windows.Common.CommandInfos;
using SupplierViews = Qualetec.Windows.View.Supplier;

namespace Qualetec.Windows.Presenter.Supplier
{
   public abstract class SupplierPresenter : ModePresenter<SupplierViews.ISupplierView>
    {
        private SupplierCommandInfo commandInfo;

        protected SupplierPresenter(SupplierViews.ISupplierView view,SupplierCommandInfo commandInfo):base(view)
        {
            this.commandInfo = commandInfo;
        }

        /// <summary>
        /// Shared state for every method below. It stays null until a subclass assigns it.
        /// </summary>
        protected  Qualetec.DorlaBex.Service.Common.DTO.Supplier Supplier { get; set; }

        protected SupplierCommandInfo CommandInfo
        {
            get
            {
                return commandInfo;
            }
        }

      protected override void InitializeData()
        {
            base.InitializeData();
            SetTitle();
        }

        /// <summary>
        /// Copies the view's edits into the existing Supplier object rather than creating a new
        /// one. Id is not copied back, so the record keeps the identity it was loaded with. Payment
        /// term and method come from BillingInfo, not from the Supplier section.
        /// </summary>
        protected override void ProcessDataTobeSaved()
        {
            Supplier.SupplierCode = View.Supplier.SupplierCode;
            Supplier.CompanyName = View.Supplier.CompanyName;
            Supplier.PrimaryContactId = View.Supplier.PrimaryContactId;
            Supplier.Email = View.Supplier.Email;
            Supplier.WebSite = View.Supplier.WebSite;
            Supplier.WorkPhone = View.Supplier.WorkPhone;
            Supplier.Mobile = View.Supplier.Mobile;
            Supplier.Fax = View.Supplier.Fax;
            Supplier.Address = View.Supplier.Address;
            Supplier.IsActive = View.Supplier.IsActive;
            Supplier.SupplierSince = View.Supplier.SupplierSince;
            Supplier.AccountNumber = View.Supplier.AccountNumber;
            Supplier.SupplierSpecialist = View.Supplier.SupplierSpecialist;
            Supplier.PaymentTermId = View.BillingInfo.PaymentTermId;
            Supplier.PaymentMethodId = View.BillingInfo.PaymentMethodId;
        }

        /// <summary>
        /// Mirror of ProcessDataTobeSaved in the opposite direction. This direction also pushes Id
        /// into the view.
        /// </summary>
        protected void InitializeSupplier()
        {
            View.Supplier.SupplierCode = Supplier.SupplierCode;
            View.Supplier.CompanyName =Supplier.CompanyName;
            View.Supplier.PrimaryContactId=Supplier.PrimaryContactId;
            View.Supplier.Id =Supplier.Id;
            View.Supplier.Email=Supplier.Email ;
            View.Supplier.WebSite=Supplier.WebSite ;
            View.Supplier.WorkPhone=Supplier.WorkPhone ;
            View.Supplier.Mobile=Supplier.Mobile ;
            View.Supplier.Fax=Supplier.Fax ;
            View.Supplier.Address=Supplier.Address ;
            View.Supplier.IsActive=Supplier.IsActive ;
            View.Supplier.SupplierSince=Supplier.SupplierSince;
            View.Supplier.AccountNumber=Supplier.AccountNumber;
            View.Supplier.SupplierSpecialist=Supplier.SupplierSpecialist;          
            View.BillingInfo.PaymentTermId=Supplier.PaymentTermId;
            View.BillingInfo.PaymentMethodId=Supplier.PaymentMethodId;          

        }

        /// <summary>
        /// Looks up the summary by Supplier.Id. If the call fails or returns no summary, it shows a
        /// warning and returns, leaving the view's finance fields unchanged.
        /// </summary>
        protected  void InitializeSupplierFinanceSummary()
        {
            var finance = Qualetec.DorlaBex.Proxy.Agent.AccountPayableService.FindFinanceSummary(new FindFinanceSummaryRequest
            {
                EntityId = Supplier.Id
            });
            if (!finance.Success || finance.FinanceSummary == null)
            {
                ApplicationManager.MessageShowWarning(finance.Message, "Unable to load Finance Summary");
                return;
            }
            View.FinanceSummary.BalanceDueLevel1 = finance.FinanceSummary.BalanceDueLevel1;
            View.FinanceSummary.BalanceDueLevel2 = finance.FinanceSummary.BalanceDueLevel2;
            View.FinanceSummary.BalanceDueLevel3 = finance.FinanceSummary.BalanceDueLevel3;
            View.FinanceSummary.BalanceDueLevel4 = finance.FinanceSummary.BalanceDueLevel4;
            View.FinanceSummary.BalanceDueLevel5 = finance.FinanceSummary.BalanceDueLevel5;
            // The total is computed here as the sum of the five due levels rather than read from
            // the response. For example, 100, 50, 0, 0 and 25 give 175.
            View.FinanceSummary.TotalBalance = finance.FinanceSummary.BalanceDueLevel1 + finance.FinanceSummary.BalanceDueLevel2 +
                finance.FinanceSummary.BalanceDueLevel3 + finance.FinanceSummary.BalanceDueLevel4 + finance.FinanceSummary.BalanceDueLevel5;
            // The service's Transaction figures are shown in the view's Purchase fields.
            View.FinanceSummary.PurchaseMonthToDate = finance.FinanceSummary.TransactionMonthToDate;
            View.FinanceSummary.PurchaseYearToDate = finance.FinanceSummary.TransactionYearToDate;
            View.FinanceSummary.PurchaseLastYear = finance.FinanceSummary.TransactionLastYear;
            View.FinanceSummary.PurchaseLifeTime = finance.FinanceSummary.TransactionLifeTime;
        }

        /// <summary>
        /// Finds the supplier whose id is the view's UniqueId. It returns null after a warning when
        /// the call fails, and also returns null, with no warning, when the call succeeds but finds
        /// no supplier.
        /// </summary>
        protected DorlaBex.Service.Common.DTO.Supplier GetSupplier()
        {
            var response = Agent.AccountPayableService.FindSupplier(new FindSupplierRequest
            {
                SupplierId =View.UniqueId
            });
            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to load Supplier");
                return null;
            }

            return response.Suppliers.FirstOrDefault();
        }

        protected void NotifyChanged(RecordState recordState)
        {
                 // The event carries a one-element array holding whatever Supplier references at
                 // call time, so update Supplier before notifying.
                 ObserverHelper.GetEvent
                                <RecordChangedEvent<DorlaBex.Service.Common.DTO.Supplier>>().Publish(
                                new RecordChangedEventArgs<DorlaBex.Service.Common.DTO.Supplier>(new[] { Supplier}, recordState));
        }
    }
}
