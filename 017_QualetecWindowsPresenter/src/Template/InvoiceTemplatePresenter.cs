/*
 * Presenter base for an invoice template form. It binds an InvoiceTemplate to the template control
 * and copies the edited values back before saving. It also routes the control's grid Add, Edit and
 * Delete buttons and its add-text-heading event to line item commands. PreparePresenter attaches
 * those handlers and Dispose detaches them. Derived classes must set InvoiceTemplate, for example
 * from GetInvoice, before binding or any line item action, because those paths read its members
 * directly. Adding a line item while the form is in Add mode first auto-saves the template, and
 * nothing opens if validation or saving fails.
 */
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.DorlaBex.Service.Contracts;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Commands;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Common;
using Qualetec.Windows.Controls.Button;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.View.Template;
using System;
using System.Linq;
using System.Windows.Forms;

namespace Qualetec.Windows.Presenter.Template
{
    using LineItem = Qualetec.DorlaBex.Service.Common.DTO.LineItem;
    public abstract class InvoiceTemplatePresenter : ModePresenter<IInvoiceTemplateView>
    {
        #region Variables

        /// <summary>
        /// Kept from construction and only cleared in Dispose.
        /// </summary>
        Command command;
        ICommandInfo commandInfo;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="InvoiceTemplatePresenter" /> class.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="commandInfo">The command info.</param>
        public InvoiceTemplatePresenter(Command command, ICommandInfo commandInfo)
            : base(command.FormBuilder.Form as IInvoiceTemplateView)
        {
            // The base presenter received command.FormBuilder.Form through an "as" cast, so a form
            // that does not implement IInvoiceTemplateView reaches the base as null.
            this.command = command;
            this.commandInfo = commandInfo;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the invoice template.
        /// </summary>
        /// <value>
        /// The invoice template.
        /// </value>        
        protected InvoiceTemplate InvoiceTemplate { get; set; }
        #endregion

        #region Methods

        #region protected methods

        /// <summary>
        /// Prepares the presenter.
        /// </summary>
        public override void PreparePresenter()
        {
            // Handlers are attached before the base preparation runs, so control events raised
            // during that work already reach this presenter.
            AddEventHandlers();
            base.PreparePresenter();
        }

        /// <summary>
        /// Initializes the data.
        /// </summary>
        protected override void InitializeData()
        {
            //To set forms title
            this.SetTitle();
            //To prepare default values
            this.PrepareDefaultValues();
            // The title and the tax type default are set before the base initialization continues.
            base.InitializeData();
        }


        /// <summary>
        /// This is the reverse of InitializeInvoiceTemplate: values flow from the control into the
        /// InvoiceTemplate instance that will be saved.
        /// </summary>
        protected override void ProcessDataTobeSaved()
        {
            Utilities.DataUpdate<IInvoiceTemplateControl, IInvoiceTemplate>(this.View.TemplateControl, InvoiceTemplate);
        }


        /// <summary>
        /// Returns true only when the view validates and SaveData succeeds. OnSaved runs only in
        /// that case, and an invalid view returns false without attempting a save.
        /// </summary>
        protected virtual bool AutoSaved()
        {
            bool state = false;
            if (this.View.IsValid())
            {
                state = this.SaveData(NotifyType.System);
                if (state)
                {
                    this.OnSaved();
                }
            }
            return state;
        }
        #endregion

        #region private methods

        #region Event

        /// <summary>
        /// Adds the event handlers.
        /// </summary>
        void AddEventHandlers()
        {
            this.View.TemplateControl.GridActionClick += TemplateControl_GridActionClick;
            this.View.TemplateControl.LineItemsControl.AddTextHeading += LineItemsControl_AddTextHeading;
        }

         /// <summary>
         /// Mirrors AddEventHandlers exactly and is called from Dispose.
         /// </summary>
         void RemoveEventHandlers()
        {
            this.View.TemplateControl.GridActionClick -= TemplateControl_GridActionClick;
            this.View.TemplateControl.LineItemsControl.AddTextHeading -= LineItemsControl_AddTextHeading;
        }

        #endregion

        #region Binding


        /// <summary>
        /// Initializes the invoice template.
        /// </summary>
        protected void InitializeInvoiceTemplate()
        {
            Utilities.DataBind<IInvoiceTemplate, IInvoiceTemplateControl>(InvoiceTemplate, this.View.TemplateControl);
            // Totals are not part of the generic binding, so they are pushed separately right
            // after it.
            InitializeInvoiceTotal();
        }

        /// <summary>
        /// Initializes the invoice total.
        /// </summary>
        protected void InitializeInvoiceTotal()
        {
            this.View.TemplateControl.Subtotal = this.InvoiceTemplate.Subtotal;
            this.View.TemplateControl.TaxTotal = this.InvoiceTemplate.TaxTotal;
            // Total is derived rather than stored: a Subtotal of 100 and a TaxTotal of 15 display
            // a Total of 115.
            this.View.TemplateControl.Total = this.InvoiceTemplate.Subtotal + this.InvoiceTemplate.TaxTotal;
        }
        #endregion

        /// <summary>
        /// Notifies the changed.
        /// </summary>
        /// <param name="recordState">State of the record.</param>
        protected void NotifyChanged(RecordState recordState)
        {
            // Wraps the current template in a one-element array so subscribers receive it with the
            // given state.
            ObserverHelper.GetEvent<RecordChangedEvent<InvoiceTemplate>>().Publish(new RecordChangedEventArgs<InvoiceTemplate>(new InvoiceTemplate[] { InvoiceTemplate }, recordState));
        }
        /// <summary>
        /// Prepares the default values.
        /// </summary>
        void PrepareDefaultValues()
        {
            // Company information is fetched from the service each time defaults are prepared, and
            // its TaxType becomes the control's starting tax type.
            var companyInfo = Agent.CompanyService.GetCompanyInformation(new CompanyInfoRequest()).CompanyInfo;
            this.View.TemplateControl.TaxType = companyInfo.TaxType;
        }

        protected InvoiceTemplate GetInvoice()
        {
            IAccountReceivableService accountReceivableService = Agent.AccountReceivableService;
            FindInvoiceTemplateResponse findInvoiceResponse;
            // Looks up the template whose Id equals the view's UniqueId.
            findInvoiceResponse = accountReceivableService.FindInvoiceTemplate(new FindInvoiceTemplateRequest { InvoiceIds = new Guid[] { this.View.UniqueId } });
            if (findInvoiceResponse.Success == false)
            {
                // A failed lookup only shows a warning. Execution still falls through to the
                // return.
                ApplicationManager.MessageShowWarning(findInvoiceResponse.Message, "Qualetec workshop");
            }
            // Returns null when the response holds no matching template.
            return findInvoiceResponse.InvoiceTemplates.FirstOrDefault();
        }
        #endregion

        #region Line Item
        /// <summary>
        /// Handles the GridActionClick event of the TemplateControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="buttonType">Type of the button.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        void TemplateControl_GridActionClick(object sender, ButtonType buttonType, EventArgs e)
        {
            // Button types other than Add, Edit and Delete are ignored.
            switch (buttonType)
            {
                case ButtonType.Add:
                    this.OnAddLineItem();
                    break;
                case ButtonType.Edit:
                    this.OnEditLineItem();
                    break;
                case ButtonType.Delete:
                    this.OnDeleteLineItem();
                    break;
            }
        }


        void OnAddLineItem()
        {
            // Defaults to true so a form not in Add mode proceeds straight to the dialog. Only a
            // new template needs saving first.
            bool saveMode = true;
            if (this.View.FormMode == FormMode.Add)
            {
                saveMode = this.AutoSaved();
            }
            if (saveMode)
            {
                // The template's Id is passed as ActionId so the new line item is attached to it,
                // which is why the template must be saved first in Add mode.
                AddCommand command = new AddCommand(SavingType.System, FormModal.FormDialog, new LineItemCommandInfo
                {
                    ActionId = InvoiceTemplate.Id,
                    LineItemType = TordeMex.LineItemType.InvoiceTemplate
                });
                ApplicationManager.Manager<ILineItemManager>().Execute(command);
            }
        }

        void LineItemsControl_AddTextHeading(object sender, EventArgs e)
        {
            bool saveMode = true;
            if (this.View.FormMode == FormMode.Add)
            {
                // Same auto-save gate as OnAddLineItem. A failed save stops the text heading
                // dialog from opening.
                saveMode = this.AutoSaved();
            };
            if (saveMode)
            {
                // Unlike a plain add, this uses manual saving and passes the selected row as the
                // adjacent record for the new text header.
                AddCommand command = new AddCommand(SavingType.Manual, FormModal.FormDialog, new LineItemCommandInfo
                {
                    ActionId = InvoiceTemplate.Id,
                    LineItemType = TordeMex.LineItemType.InvoiceTemplate,
                    LineItemSubType = TordeMex.LineItemSubType.TextHeader,
                    AdjuscentRecordId = GetAdjuscentId()
                });
                ApplicationManager.Manager<ILineItemManager>().Execute(command);
            }
        }

        /// <summary>
        /// Gives the selected line item's Id, or null when no row is selected, so the heading is
        /// added with no adjacent record.
        /// </summary>
        Guid? GetAdjuscentId()
        {
            LineItem selectedLineItem = this.View.TemplateControl.LineItemsControl.SelectedLineItem;
            return selectedLineItem != null ? selectedLineItem.Id : (Guid?)null;
        }
        void OnEditLineItem()
        {
            LineItem lineItem = this.View.TemplateControl.LineItemsControl.SelectedLineItem;
            // Edit is silently skipped when no row is selected.
            if (lineItem == null)
            {
                return;
            }
            // The line item's stored subtype is cast to the enum so the manager opens the matching
            // editor for that kind of item.
            EditCommand command = new EditCommand(new LineItemCommandInfo
            {
                UniqueId = lineItem.Id,
                LineItemType = TordeMex.LineItemType.InvoiceTemplate,
                LineItemSubType = (TordeMex.LineItemSubType)lineItem.LineItemSubType
            }, FormModal.FormDialog, SavingType.Manual);

            ApplicationManager.Manager<ILineItemManager>().Execute(command);
        }

        void OnDeleteLineItem()
        {
            LineItem selected = this.View.TemplateControl.LineItemsControl.SelectedLineItem;
            // The confirmation is asked only when a row is selected, because of short-circuit
            // evaluation. Anything other than Yes cancels.
            if (selected != null && ApplicationManager.MessageShowYesNo("Are you sure you want to delete this record?", "Delete LineItem") == DialogResult.Yes)
            {
                try
                {
                    // The busy indicator is cleared in the finally block, so an exception during
                    // deletion still restores the UI.
                    ApplicationManager.ApplicationBusy(true);

                    // The delegate performs the actual service call for the delete command,
                    // deleting only the selected row's Id.
                    ApplicationManager.Manager<ILineItemManager>().Execute(new DeleteCommand(selected.Id), new ExecuteService<Agent>(r =>
                    {
                        ILineItemService lineItemService = Agent.LineItemService;
                        DeleteLineItemResponse response;
                        response = lineItemService.DeleteLineItem(new DeleteLineItemRequest { LineItemIds = new Guid[] { selected.Id } });
                        if (response.Success)
                        {
                            // Only a successful delete publishes a Deleted change for the selected
                            // line item. A failure shows the service message instead.
                            ObserverHelper.GetEvent<RecordChangedEvent<LineItem>>().Publish(new RecordChangedEventArgs<LineItem>(new LineItem[] { selected }, RecordState.Deleted));
                        }
                        else
                        {
                            ApplicationManager.MessageShowWarning(response.Message, "Unable to delete LineItem");
                        }
                    }));
                }
                finally
                {
                    ApplicationManager.ApplicationBusy(false);
                }
            }
        }
        #endregion


        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaching first stops control events from reaching a disposed presenter. The
                // references are then cleared before base disposal runs.
                this.RemoveEventHandlers();
                this.command = null;
                this.commandInfo = null;
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
