/*
 * Base presenter for a quote template form. It turns the template control's grid buttons and
 * text-heading requests into line item commands, shows the template's totals and the company tax
 * type, and publishes record change events. PreparePresenter attaches two event handlers and
 * Dispose detaches the same two, so the pair must stay in step. Adding a line while the form is in
 * Add mode first saves the template through AutoSaved, because each new line is linked to
 * QuoteTemplate.Id. This class reads QuoteTemplate but never assigns it; GetQuote and
 * InitializeQuoteTemplate are helpers for loading and showing it.
 */
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Windows.Common;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Commands;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Controls.Button;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.Presenter;
using Qualetec.Windows.View.Template;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using System;
using System.Linq;
using System.Windows.Forms;


namespace Qualetec.Windows.Presenter.Template
{
    using LineItem = Qualetec.DorlaBex.Service.Common.DTO.LineItem;
    public abstract class QuoteTemplatePresenter : ModePresenter<IQuoteTemplateView>
    {
        private Command                                 command;
        private ICommandInfo                            commandInfo;

        /// <summary>
        /// The view comes from the command's form via an `as` cast, so a form that does not
        /// implement IQuoteTemplateView gives the base a null view.
        /// </summary>
        public QuoteTemplatePresenter(Command command, ICommandInfo commandInfo)
            : base(command.FormBuilder.Form as IQuoteTemplateView)
        {
            this.command                                = command;
            this.commandInfo                            = commandInfo;
        }

        protected QuoteTemplate QuoteTemplate           { get; set; }

        #region Overrides

        /// <summary>
        /// Handlers are attached before the base preparation runs.
        /// </summary>
        public override void PreparePresenter()
        {
            AddEventHandlers();
            base.PreparePresenter();
        }

        /// <summary>
        /// The title and the company tax type are set before the base initialization runs.
        /// </summary>
        protected override void InitializeData()
        {
            SetTitle();
            PrepareDefaultValues();
            base.InitializeData();
        }

        protected override void ProcessDataTobeSaved()
        {
            // Writes the template control's current values into QuoteTemplate through DataUpdate.
            View.TemplateControl.DataUpdate(QuoteTemplate);
        }

        /// <summary>
        /// Returns false without saving when the view fails validation. OnSaved runs only after
        /// SaveData reports success.
        /// </summary>
        protected virtual bool AutoSaved()
        {
            var saved                               = false;
            if (View.IsValid())
            {
                saved                               = SaveData(NotifyType.Form);
                if (saved)
                {
                    OnSaved();
                }
            }
            return saved;
        }

        #endregion

        #region Private Methods

        private void AddEventHandlers()
        {
            View.TemplateControl.GridActionClick    += TemplateControl_GridActionClick;
            View.TemplateControl.LineItemsControl.AddTextHeading += LineItemsControl_AddTextHeading;
        }

        private void RemoveEventHandlers()
        {
            View.TemplateControl.GridActionClick    -= TemplateControl_GridActionClick;
            View.TemplateControl.LineItemsControl.AddTextHeading -= LineItemsControl_AddTextHeading;
        }

        protected void InitializeQuoteTemplate()
        {
            // DataBind fills the control from the template, and the totals are shown afterwards.
            QuoteTemplate.DataBind(View.TemplateControl);
            InitializeQuoteTotal();
        }

        protected void InitializeQuoteTotal()
        {
            View.TemplateControl.Subtotal           = QuoteTemplate.Subtotal;
            View.TemplateControl.TaxTotal           = QuoteTemplate.TaxTotal;
            // Total is computed here rather than read from the template. For example, a subtotal
            // of 100 and tax of 15 show 115.
            View.TemplateControl.Total              = QuoteTemplate.Subtotal + QuoteTemplate.TaxTotal;
        }

        protected void NotifyChanged(RecordState recordState)
        {
            // Publishes a one-element array holding the current template with the given state, so
            // RecordChangedEvent<QuoteTemplate> subscribers receive just this record.
            ObserverHelper.GetEvent<RecordChangedEvent<QuoteTemplate>>().Publish(
                new RecordChangedEventArgs<QuoteTemplate>(new QuoteTemplate[] { QuoteTemplate }, recordState));
        }

        private void PrepareDefaultValues()
        {
            // Company information is fetched on every call, and only its tax type is copied into
            // the control.
            var company                             = Agent.CompanyService.GetCompanyInformation(new CompanyInfoRequest()).CompanyInfo;
            View.TemplateControl.TaxType            = company.TaxType;
        }

        protected QuoteTemplate GetQuote()
        {
            // The lookup is filtered only by the view's UniqueId.
            var findQuotesTemplateResponse          = Agent.AccountReceivableService.FindQuoteTemplate(
                new FindQuoteTemplateRequest() { QuoteIds = new Guid[] { View.UniqueId } });
            
            // A failed response only shows a warning. The method still returns the first template
            // found, or null when the list is empty.
            if (!findQuotesTemplateResponse.Success)
            {
                ApplicationManager.MessageShowWarning(findQuotesTemplateResponse.Message, "Qualetec workshop");
            }

            return findQuotesTemplateResponse.QuoteTemplates.FirstOrDefault();
        }

        private void TemplateControl_GridActionClick(object sender, ButtonType buttonType, EventArgs e)
        {
            switch (buttonType)
            {
                case ButtonType.Add: OnAddLineItem(); break;
                case ButtonType.Edit: OnEditLineItem(); break;
                case ButtonType.Delete: OnDeleteLineItem(); break;
                // Any button type other than Add, Edit or Delete throws.
                default: throw new NotImplementedException();
            }
        }

        private void OnAddLineItem()
        {
            // Only Add mode triggers an automatic save. In any other mode, saved stays true and
            // the command runs directly.
            var saved                               = true;
            if (View.FormMode == FormMode.Add)
            {
                saved                               = AutoSaved();
            }

            // If validation or the save fails, no line item command is issued.
            if (saved)
            {
                // A modal add with Master saving, linked to the template by its Id.
                var addCommand                          = new AddCommand(SavingType.Master, FormModal.Modal,
                    new LineItemCommandInfo() { ActionId = QuoteTemplate.Id, LineItemType = TordeMex.LineItemType.QuoteTemplate });

                ApplicationManager.Manager<ILineItemManager>().Execute(addCommand);
            }
        }

        private void LineItemsControl_AddTextHeading(object sender, EventArgs e)
        {
            // Same auto-save rule as OnAddLineItem.
            var saved                               = true;
            if (View.FormMode == FormMode.Add)
            {
                saved                               = AutoSaved();
            }

            if (saved)
            {
                // Unlike a plain add, this uses Detail saving, the TextHeader subtype, and the
                // selected line's Id as the adjacent record. The adjacent record is null when
                // nothing is selected.
                var addCommand                          = new AddCommand(SavingType.Detail, FormModal.Modal,
                    new LineItemCommandInfo() { ActionId = QuoteTemplate.Id, LineItemType = TordeMex.LineItemType.QuoteTemplate, LineItemSubType = TordeMex.LineItemSubType.TextHeader, AdjuscentRecordId = GetAdjuscentId() });

                ApplicationManager.Manager<ILineItemManager>().Execute(addCommand);
            }
        }

        private Guid? GetAdjuscentId()
        {
            var adjuscentLine                       = View.TemplateControl.LineItemsControl.SelectedLineItem;
            // Returns null when no line is selected, so callers pass no adjacent record.
            return adjuscentLine == null ? (Guid?)null : adjuscentLine.Id;
        }

        private void OnEditLineItem()
        {
            var lineItem                            = View.TemplateControl.LineItemsControl.SelectedLineItem;
            // Editing does nothing when no line is selected.
            if (lineItem == null)
            {
                return;
            }

            // The line's stored subtype is cast to the TordeMex subtype enum and passed along with
            // its Id.
            var editCommand = new EditCommand(
                new LineItemCommandInfo() { UniqueId = lineItem.Id, LineItemType = TordeMex.LineItemType.QuoteTemplate, LineItemSubType = (TordeMex.LineItemSubType)lineItem.LineItemSubType }, FormModal.Modal, SavingType.Detail);

            ApplicationManager.Manager<ILineItemManager>().Execute(editCommand);
        }

        private void OnDeleteLineItem()
        {
            var selected                            = View.TemplateControl.LineItemsControl.SelectedLineItem;
            if (selected != null)
            {
                // The delete proceeds only after the user answers Yes.
                if (ApplicationManager.MessageShowYesNo("Are you sure you want to delete this record?", "Delete LineItem") == DialogResult.Yes)
                {
                    try
                    {
                        // The busy flag is cleared in the finally block, so it resets even if
                        // Execute throws.
                        ApplicationManager.ApplicationBusy(true);
                        ApplicationManager.Manager<ILineItemManager>().Execute(
                            new DeleteCommand(selected.Id), new ExecuteService<Agent>(c =>
                            {
                                // The service call runs inside the delegate handed to Execute, and
                                // only the selected line's Id is sent.
                                var deleteResponse = Agent.LineItemService.DeleteLineItem(new DeleteLineItemRequest() { LineItemIds = new Guid[] { selected.Id } });
                                if (deleteResponse.Success)
                                {
                                    // On success, the deleted line is broadcast with
                                    // RecordState.Delete. On failure, the service message is shown
                                    // instead and no event is published.
                                    ObserverHelper.GetEvent<RecordChangedEvent<LineItem>>().Publish(
                                        new RecordChangedEventArgs<LineItem>((new LineItem[] { selected }), RecordState.Delete));
                                }
                                else
                                {
                                    ApplicationManager.MessageShowWarning(deleteResponse.Message, "Unable to delete LineItem");
                                }
                            }));
                    }
                    finally
                    {
                        ApplicationManager.ApplicationBusy(false);
                    }
                }
            }
        }

        #endregion

        #region IDisposable

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Handlers are removed only on explicit disposal, before the base dispose runs.
                RemoveEventHandlers();
                // The references are cleared here, and nothing else in this class reads them.
                command                             = null;
                commandInfo                         = null;
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
