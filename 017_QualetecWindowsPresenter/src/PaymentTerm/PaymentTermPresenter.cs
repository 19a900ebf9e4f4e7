/*
 * Base class for screens that edit one payment term. It copies the record's fields between the
 * PaymentTerm DTO and the view's payment term control. InitializeData sets the title and marks the
 * name as mandatory. GetPaymentTerm loads a record by PaymentTermId, and ProcessDataTobeSaved
 * copies the edits back before saving. NotifyChanged publishes the record to change subscribers,
 * and the DisplayMessage overloads show save warnings.
 */
using System;
using System.Linq;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Common.Presenter;
using Qualetec.Windows.Controls;
using Qualetec.Windows.View.PaymentTerm;
using DTO = Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.Windows.Presenter.PaymentTerm
{
    /// <summary>
    /// Respondible in binding, initializing data, and interacting with the view
    /// </summary>
    public abstract class PaymentTermPresenter : ModePresenter<IPaymentTermView>
    {
        private PaymentTermCommandInfo _commandInfo;

        protected PaymentTermPresenter(IPaymentTermView view, PaymentTermCommandInfo commandInfo)
            : base(view)
        {
            _commandInfo = commandInfo;
        }

        protected Guid PaymentTermId { get; set; }
        
        protected PaymentTermCommandInfo CommandInfo { get { return _commandInfo; } }

        protected DTO.PaymentTerm PaymentTerm { get; set; }

        protected override void InitializeData()
        {
            // The order is base initialization, then the title, then the control settings.
            base.InitializeData();
            SetTitle();
            InitializePaymentTermControl();
        }

        protected override void ProcessDataTobeSaved()
        {
            // The view and record use different names for the same fields: DueDays maps to DaysDue
            // and PayedWithinDays to DaysDiscount.
            PaymentTerm.PaymentTermName = View.PaymentTerm.PaymentName;
            PaymentTerm.Description = View.PaymentTerm.Description;
            PaymentTerm.Discount = View.PaymentTerm.Discount;
            PaymentTerm.DaysDue = View.PaymentTerm.DueDays;
            // When the view has no due selection, the underlying type's default value is stored.
            PaymentTerm.DueId = View.PaymentTerm.DueId.GetValueOrDefault();
            PaymentTerm.DaysDiscount = View.PaymentTerm.PayedWithinDays;
        }

        protected void InitializePaymentTerm()
        {
            View.PaymentTerm.PaymentName = PaymentTerm.PaymentTermName;
            View.PaymentTerm.Description = PaymentTerm.Description;
            // The discount is shown multiplied by 100; for example, a stored 0.02 is displayed as
            // 2.
            View.PaymentTerm.Discount = PaymentTerm.Discount*100;
            View.PaymentTerm.DueDays = PaymentTerm.DaysDue;
            View.PaymentTerm.DueId = PaymentTerm.DueId;
            View.PaymentTerm.PayedWithinDays = PaymentTerm.DaysDiscount;
        }

        protected void InitializePaymentTermControl()
        {
            // Makes the payment name a required field in the view.
            View.PaymentTerm.PaymentNameMandatory = true;
        }

        protected DTO.PaymentTerm GetPaymentTerm()
        {
            // Asks for the term with PaymentTermId and returns the first match, or null if none
            // comes back. The response's success flag is not checked here.
            return Agent.AccountReceivableService.FindPaymentTerm(new FindPaymentTermRequest { Id = PaymentTermId })
                       .PaymentTerms.FirstOrDefault();
        }

        protected void NotifyChanged(RecordState rowState)
        {
            // Publishes the current PaymentTerm in a one-element array with the given state.
            // FindPaymentTermPresenter listens for this event to update its list.
            ObserverHelper.GetEvent<RecordChangedEvent<DTO.PaymentTerm>>().Publish(new RecordChangedEventArgs<DTO.PaymentTerm>(new[] { PaymentTerm }, rowState));
        }

        protected void DisplayMessage(string message)
        {
            // Uses "Unable to save" as the default warning title.
            DisplayMessage(message, "Unable to save");
        }

        protected void DisplayMessage(string message, string title)
        {
            ApplicationManager.MessageShowWarning(message, title);         
        }
    }
}
