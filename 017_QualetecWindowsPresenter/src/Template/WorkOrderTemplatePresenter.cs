/*
 * Base presenter for a work order template form. It binds a WorkOrderTemplate record to the view's
 * template control and shows its subtotal, tax and total. Grid Add, Edit and Delete clicks and the
 * add-text-heading action are sent on as line item commands. PreparePresenter attaches the view
 * handlers before the base preparation, and InitializeData sets the title and the default tax type
 * before the base loading runs. In Add mode, adding a line item or heading first auto-saves the
 * template and stops if that fails.
 */
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Controls.Button;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.View.Template;
using System;
using System.Linq;

namespace Qualetec.Windows.Presenter.Template
{
    /// <summary>
    /// Subclasses supply the mode-specific loading and saving, and must set WorkOrderTemplate
    /// before binding, totals or line item actions use it.
    /// </summary>
    public abstract class WorkOrderTemplatePresenter : ModePresenter<IWorkOrderTemplateView>
    {
        /// <summary>
        /// The record being edited. It is read for binding, for totals and as the ActionId of new
        /// line items, and InitializeWorkOrderTotal throws if it is still null.
        /// </summary>
        protected Qualetec.DorlaBex.Service.Common.DTO.WorkOrderTemplate WorkOrderTemplate { get; set; }
        private Command command;
        private ICommandInfo commandInfo;

        /// <summary>
        /// The form is cast with 'as', so a form that is not an IWorkOrderTemplateView reaches the
        /// base as null.
        /// </summary>
        public WorkOrderTemplatePresenter(Command command, ICommandInfo commandInfo)
            : base(command.FormBuilder.Form as IWorkOrderTemplateView)
        {
            this.command = command;
            this.commandInfo = commandInfo;
        }

        public override void PreparePresenter()
        {
            // The two handlers attached here are the same two that Dispose detaches through
            // RemoveEventHandlers.
            AddEventHandlers();
            base.PreparePresenter();
        }

        protected override void InitializeData()
        {
            // The title and the tax type default are set before base.InitializeData runs.
            SetTitle();
            PrepareDefaultValues();
            base.InitializeData();
        }

        protected override void ProcessDataTobeSaved()
        {
            // Copies the edited values from the template control back into WorkOrderTemplate
            // before the base save writes them.
            Qualetec.Windows.Common.Utilities.DataUpdate<IWorkOrderTemplateControl, Qualetec.DorlaBex.Model.IWorkOrderTemplate>(View.TemplateControl, WorkOrderTemplate);
        }
       
        /// <summary>
        /// Returns false without saving when the view is invalid, and returns false when SaveData
        /// fails. OnSaved runs only after a successful auto-save.
        /// </summary>
        protected virtual bool AutoSaved()
        {
            bool result = false;
            if (View.IsValid())
            {
                result = SaveData(NotifyType.AutoSave);
                if (result)
                {
                    OnSaved();
                }
            }
            return result;
        }

        private void AddEventHandlers()
        {
            View.TemplateControl.GridActionClick += TemplateControl_GridActionClick;
            View.TemplateControl.LineItemsControl.AddTextHeading += LineItemsControl_AddTextHeading;
        }

        private void RemoveEventHandlers()
        {
            View.TemplateControl.GridActionClick -= TemplateControl_GridActionClick;
            View.TemplateControl.LineItemsControl.AddTextHeading -= LineItemsControl_AddTextHeading;
        }

        protected void InitializeWorkOrderTemplate()
        {
            // Pushes the record's values into the control, then refreshes the totals, which are
            // set on their own.
            Common.Utilities.DataBind<Qualetec.DorlaBex.Model.IWorkOrderTemplate, IWorkOrderTemplateControl>
                                    (WorkOrderTemplate, View.TemplateControl);

            InitializeWorkOrderTotal();
        }

        protected void InitializeWorkOrderTotal()
        {
            View.TemplateControl.Subtotal = this.WorkOrderTemplate.Subtotal;
            View.TemplateControl.TaxTotal = this.WorkOrderTemplate.TaxTotal;
            // Total is worked out here rather than read from the record. For example, a Subtotal
            // of 100 and a TaxTotal of 15 show a Total of 115.
            View.TemplateControl.Total = WorkOrderTemplate.Subtotal + WorkOrderTemplate.TaxTotal;
        }

        protected void NotifyChanged(RecordState recordState)
        {
            // Publishes the current template alone, in a one-element array, with the given state
            // so subscribers to this event type can refresh.
            ObserverHelper.GetEvent<RecordChangedEvent<DorlaBex.Service.Common.DTO.WorkOrderTemplate>>()
                .Publish(new RecordChangedEventArgs<DorlaBex.Service.Common.DTO.WorkOrderTemplate>(
                    new[] { WorkOrderTemplate }, recordState));
        }

        private void PrepareDefaultValues()
        {
            // Company information is fetched on every InitializeData call, and only its TaxType is
            // used.
            var response = Agent.CompanyService.GetCompanyInformation(new CompanyInfoRequest());

            var company = response.CompanyInfo;

            View.TemplateControl.TaxType = company.TaxType;
        }

        protected Qualetec.DorlaBex.Service.Common.DTO.WorkOrderTemplate GetWorkOrder()
        {
            var service = Agent.AccountReceivableService;

            // Looks up only the template whose Id matches the view's UniqueId.
            var response = service.FindWorkOrderTemplate(new FindWorkOrderTemplateRequest
            {
                WorkOrderIds = new Guid[] { View.UniqueId }
            });

            if (!response.Success)
            {
                // A failed lookup shows a warning but does not return early.
                ApplicationManager.MessageShowWarning(response.Message, "Qualetec workshop");
            }
            // Returns the first template found, or null when the list is empty.
            return response.WorkOrderTemplates.FirstOrDefault();
        }

        void TemplateControl_GridActionClick(object sender, ButtonType buttonType, EventArgs e)
        {
            // Button types other than Add, Edit and Delete are ignored.
            switch (buttonType)
            {
                case ButtonType.Add:
                    OnAddLineItem();
                    break;
                case ButtonType.Edit:
                    OnEditLineItem();
                    break;
                case ButtonType.Delete:
                    OnDeleteLineItem();
                    break;
                default:
                    break;

            }
        }

        private void OnAddLineItem()
        {
            var isValid = true;

            // A template being added is saved first. An invalid view or a failed save leaves
            // isValid false, and no command runs.
            if (this.View.FormMode == FormMode.Add)
            {
                isValid = AutoSaved();
            }

            if (isValid)
            {
                // Line items opened from the grid use manual saving, while text headings and edits
                // use automatic saving.
                AddCommand Command = new AddCommand(SavingType.Manual,
                            FormModal.Primary,
                            new LineItemCommandInfo()
                            {
                                ActionId = WorkOrderTemplate.Id,
                                LineItemType = TordeMex.LineItemType.WorkOrderTemplate,
                            }
                        );

                ApplicationManager.Manager<ILineItemManager>().Execute(Command);
            }
        }

        private void LineItemsControl_AddTextHeading(object sender, EventArgs e)
        {
            var isValid = true;

            // Same auto-save guard as OnAddLineItem.
            if (this.View.FormMode == FormMode.Add)
            {
                isValid = AutoSaved();
            }

            if (isValid)
            {
                AddCommand Command = new AddCommand(SavingType.Automatic,
                            FormModal.Primary,
                            new LineItemCommandInfo()
                            {
                                ActionId = WorkOrderTemplate.Id,
                                LineItemType = TordeMex.LineItemType.WorkOrderTemplate,
                                LineItemSubType = TordeMex.LineItemSubType.TextHeader,
                                AdjuscentRecordId = GetAdjuscentId()
                            }
                        );

                ApplicationManager.Manager<ILineItemManager>().Execute(Command);
            }
        }


        private Guid? GetAdjuscentId()
        {
            var lineItem = View.TemplateControl.LineItemsControl.SelectedLineItem;

            if (lineItem != null)
            {
                return lineItem.Id;
            }
            return null;
        }

        private void OnEditLineItem()
        {
            var lineItem = View.TemplateControl.LineItemsControl.SelectedLineItem;

            // Edit with no selection does nothing.
            if (lineItem == null)
            {
                return;
            }

            ApplicationManager.Manager<ILineItemManager>().Execute(
                    new EditCommand(new LineItemCommandInfo()
                    {
                        UniqueId = lineItem.Id,
                        LineItemType = TordeMex.LineItemType.WorkOrderTemplate,
                        LineItemSubType = (TordeMex.LineItemSubType)lineItem.LineItemSubType,
                    }, FormModal.Primary, SavingType.Automatic));
        }

        private void OnDeleteLineItem()
        {
            var selected = View.TemplateControl.LineItemsControl.SelectedLineItem;

            if (selected != null)
            {
                // Deletion happens only after the user answers Yes. Any other answer, or no
                // selection, leaves everything as it was.
                var result = ApplicationManager.MessageShowYesNo("Are you sure you want to delete this record?", "Delete LineItem");

                if (result == System.Windows.Forms.DialogResult.Yes)
                {
                    try
                    {
                        // The busy state is set inside try and cleared in finally, so an exception
                        // from Execute or the delete call still clears it.
                        ApplicationManager.ApplicationBusy(true);

                        ApplicationManager.Manager<ILineItemManager>().Execute(
                        new Windows.Common.Commands.DeleteCommand(selected.Id),
                            (service) =>
                            {
                                // The delete request carries only the selected line item's Id.
                                var response = Agent.LineItemService
                                                                     .DeleteLineItem(new DeleteLineItemRequest
                                                                     {
                                                                         LineItemIds = new Guid[] { selected.Id }
                                                                     });


                                if (response.Success)
                                {
                                    // On success, a Deleted event carrying the selected item is
                                    // published so subscribers can drop it. On failure, the
                                    // service message is shown instead.
                                    ObserverHelper.GetEvent<RecordChangedEvent<Qualetec.DorlaBex.Service.Common.DTO.LineItem>>()
                                        .Publish(new RecordChangedEventArgs<DorlaBex.Service.Common.DTO.LineItem>(new[] { selected },
                                        Observer.RecordState.Deleted));
                                }
                                else
                                {
                                    ApplicationManager.MessageShowWarning(response.Message, "Unable to delete LineItem");
                                }
                            });
                    }
                    finally
                    {
                        ApplicationManager.ApplicationBusy(false);
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Handlers are detached and references dropped only when disposing is true. The
                // base disposal always runs.
                RemoveEventHandlers();
                this.command = null;
                this.commandInfo = null;
            }
            base.Dispose(disposing);
        }
    }
}
