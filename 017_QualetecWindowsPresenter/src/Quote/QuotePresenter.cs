/*
 * Drives a quote form by reading and writing the quote through the AccountReceivable, LineItem and
 * Company services and pushing the results into the view's quote control. PreparePresenter writes
 * default values, then wires view events and observer subscriptions, and Dispose later undoes that
 * wiring. The current quote lives in the Quote property, and it is shared by the binding,
 * line-item, accept and reject paths. Line-item add, edit and delete requests from the grid are
 * turned into commands for the line-item manager. Accepting or rejecting a quote calls the
 * service, then republishes the outcome as record-changed events so other open views can update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.Validation;
using Qualetec.Windows.Common;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Common.Events;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Presenter;
using System.Windows.Forms;
using Qualetec.DorlaBex.Service.Contracts;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Controls.Button;
using Qualetec.DorlaBex.Model;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.View.Quote;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.CommandInfos;

namespace Qualetec.Windows.Presenter.Quote
{
    using LineItem = Qualetec.DorlaBex.Service.Common.DTO.LineItem;
    using WorkOrder = Qualetec.DorlaBex.Service.Common.DTO.WorkOrder;
   using Quote = Qualetec.DorlaBex.Service.Common.DTO.Quote;

   /// <summary>
   /// Abstract base for quote presenters: derived classes supply the mode-specific loading and
   /// saving, while this class holds the shared quote state, the line-item handling and the
   /// accept/reject workflow.
   /// </summary>
   public abstract class QuotePresenter : ModePresenter<IQuoteView>
    {
       /// <summary>
       /// Raised after the quote is accepted, here or in another view, with the quote id and
       /// ParentOnly saving type, so a listener can react to the quote being executed.
       /// </summary>
       public override event ExecuteItemHandler<Qualetec.Windows.Args.ItemExecuteEventArgs> ItemExecuted;
       /// <summary>
       /// Command info passed in at construction and exposed read-only through CommandInfo.
       /// </summary>
       QuoteCommandInfo commandInfo;
       /// <summary>
       /// Kept from the AcceptQuoteEvent subscription so RemoveEventHandlers can unsubscribe
       /// exactly this handler.
       /// </summary>
       private SubscriptionToken _acceptQuoteToken;

       /// <summary>
       /// Kept from the RejectQuoteEvent subscription so RemoveEventHandlers can unsubscribe
       /// exactly this handler.
       /// </summary>
       private SubscriptionToken _rejectQuoteToken;

       protected QuotePresenter(IQuoteView view, QuoteCommandInfo commandInfo)
           : base(view)
       {
           this.commandInfo = commandInfo;
       }

       /// <summary>
       /// Gets or sets the quote.
       /// </summary>
       /// <value>The quote.</value>
       protected Quote Quote { get; set; }


       /// <summary>
       /// Gets the quote command info.
       /// </summary>
       /// <value>The quote command info.</value>
       protected QuoteCommandInfo CommandInfo
       {
           get { return commandInfo; }

       }



       /// <summary>
       /// Gets or sets the include in active customer.
       /// </summary>
       /// <value>The include in active customer.</value>
       protected bool? IncludeInActiveCustomer { get; set; }

       /// <summary>
       /// Prepares the presenter.
       /// </summary>
       public override void PreparePresenter()
       {
           // Defaults are written before handlers are attached, so those writes reach none of this
           // class's handlers; the base preparation runs last.
           PrepareDefaultValues();
           AddEventHandlers();
           base.PreparePresenter();
       }

       protected override void InitializeData()
       {
           // The title is set before base initialization runs.
           SetTitle();
           base.InitializeData();
       }
       /// <summary>
       /// Initializes the quote.
       /// </summary>
       protected void InitializeQuote()
       {
           SetTitle();
           // Quote is passed first and the control second, the reverse of the DataUpdate call in
           // ProcessDataTobeSaved.
           Utilities.DataBind<IQuote, IQuoteControl>(Quote, View.QuoteControl);           
           View.QuoteControl.DefaultQuoteTo = Quote.CustomerId;
           // Accept and reject are enabled together and only when StatusId equals 1 and the form
           // is not in View mode; both lines use the same test, so the two buttons always switch
           // on and off together.
           View.AllowAccept = Quote.StatusId == 1 && View.FormMode != FormMode.View;
           View.AllowReject = Quote.StatusId == 1 && View.FormMode != FormMode.View;
           InitializeQuoteTotal();
       }
       /// <summary>
       /// Initializes the quote total.
       /// </summary>
       protected void InitializeQuoteTotal()
       {
           View.QuoteControl.Subtotal = Quote.Subtotal;
           View.QuoteControl.TaxTotal = Quote.TaxTotal;
           // The total is summed here rather than read from the quote, so with Subtotal 100 and
           // TaxTotal 15 the control shows 115.
           View.QuoteControl.Total = Quote.Subtotal + Quote.TaxTotal;
       }
       /// <summary>
       /// Processes the data tobe saved.
       /// </summary>
       protected override void ProcessDataTobeSaved()
       {
           // Called with the control first and Quote second, so the same Quote instance bound in
           // InitializeQuote is the one handed to the save.
           Utilities.DataUpdate<IQuoteControl, IQuote>(View.QuoteControl, Quote);
                     
       }
       /// <summary>
       /// Adds a line item.
       /// </summary>
       private void OnAddLineItem()
       {
           // Defaults to true so that in modes other than Add the command runs without saving
           // first.
           var res = true;
           if (View.FormMode==FormMode.Add)
           {
               // In Add mode the quote is saved before a line item is attached to Quote.Id; if the
               // save fails or the view is invalid, no line item is added.
               res = AutoSaved();
           }

           if (res)
           {
               // Adds a normal line item as ChildOnly, and the pricing level comes from the
               // customer in Quote.QuoteTo, which costs one extra service call per add.
               Command addCommand = new AddCommand(SavingType.ChildOnly, FormModal.Modal,
                                                 new LineItemCommandInfo
                                                     {
                                                         ActionId = Quote.Id,
                                                         LineItemType = TordeMex.LineItemType.Quote,
                                                        DefaultPricingLevel=GetCustomerDefaultPricingLevel(Quote.QuoteTo)
                                                         
                                                     });

               ApplicationManager.Manager<ILineItemManager>().Execute(addCommand);
           }
       }
       /// <summary>
       /// Lines the items control_ add text heading.
       /// </summary>
       /// <param name="sender">The sender.</param>
       /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
       private void LineItemsControl_AddTextHeading(object sender, System.EventArgs e)
       {
           // Same auto-save guard as OnAddLineItem, so a new quote is saved before a heading is
           // attached to it.
           var res = true;
           if (View.FormMode == FormMode.Add)
           {
               res = AutoSaved();
           }

           if (res)
           {
               // Text headings use ParentOnly saving and carry the selected row's id as the
               // adjacent record, or null when nothing is selected.
               Command addCommand = new AddCommand(SavingType.ParentOnly, FormModal.Modal,
                                                 new LineItemCommandInfo
                                                     {
                                                         ActionId = Quote.Id,
                                                         LineItemType = TordeMex.LineItemType.Quote,
                                                          LineItemSubType=TordeMex.LineItemSubType.TextHeader,
                                                          AdjuscentRecordId=GetAdjuscentId()
                                                     });

               ApplicationManager.Manager<ILineItemManager>().Execute(addCommand);
           }
       }
       /// <summary>
       /// Gets the adjuscent id.
       /// </summary>
       /// <returns></returns>
       private Guid? GetAdjuscentId()
       {
           // Reads the grid's current selection; the returned id is passed to the heading command
           // as its adjacent record.
           var lineItem = View.QuoteControl.LineItemsControl.SelectedLineItem;
           if (lineItem != null)  
               return lineItem.Id;
           return null;
       }
       /// <summary>
       /// Edits the selected line item.
       /// </summary>
       private void OnEditLineItem()
       {
            var selectedLineItem = View.QuoteControl.LineItemsControl.SelectedLineItem;
           // Does nothing when no row is selected.
           if (selectedLineItem == null)
               return;
           // The selected item's numeric subtype is cast to the enum so the line-item manager
           // opens the matching kind of editor.
           Command editCommand = new EditCommand(new LineItemCommandInfo
           {
               UniqueId = selectedLineItem.Id,
               LineItemType = TordeMex.LineItemType.Quote,
               LineItemSubType = (TordeMex.LineItemSubType)selectedLineItem.LineItemSubType
           }, formModal: FormModal.Modal,savingType:SavingType.ParentOnly);
           ApplicationManager.Manager<ILineItemManager>().Execute(editCommand);
       }
       /// <summary>
       /// Deletes the selected line item.
       /// </summary>
       private void OnDeleteLineItem()
       {
           var selected = View.QuoteControl.LineItemsControl.SelectedLineItem;
           if (selected!=null)
           {
               // Deletion runs only when the user answers Yes; with no selection or a No answer
               // nothing happens.
               var result = ApplicationManager.MessageShowYesNo("Are you sure you want to delete this record?", "Delete LineItem");
               if (result == DialogResult.Yes)
               {
                   try
                   {
                       // The busy state is cleared in the finally block, so it is reset even when
                       // the command or the service call throws.
                       ApplicationManager.ApplicationBusy(true);
                       ApplicationManager.Manager<ILineItemManager>().Execute(new DeleteCommand(selected.Id),
                                                                               new ExecuteService<Agent>(c =>
                                                                                                             {
                                                                                                                 // The delete goes through the service callback
                                                                                                                 // passed to the manager, sending a single-element id
                                                                                                                 // array.
                                                                                                                 var response = Agent.LineItemService.
                                                                                                                     DeleteLineItem(new DeleteLineItemRequest
                                                                                                                                        {
                                                                                                                                            LineItemIds=new[]{selected.Id}
                                                                                                                                        });
                                                                                                                 if(response.Success)
                                                                                                                 {
                                                                                                                     // On success, the deleted item is published as a
                                                                                                                     // Deleted record change so subscribed views can
                                                                                                                     // remove it.
                                                                                                                     ObserverHelper.GetEvent
                                                                                                                         <RecordChangedEvent<LineItem>>().Publish(new RecordChangedEventArgs<LineItem>(new [] { selected }, RecordState.Deleted));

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
       }
       /// <summary>
       /// Saves the data automatically.
       /// </summary>
       /// <returns></returns>
       protected virtual bool AutoSaved()
       {
           // Returns false without saving when validation fails, which makes the callers skip
           // their commands.
           bool result = false;
           if (View.IsValid())
           {
               // Saved with Silent notification, and OnSaved runs only after a successful save.
               result = SaveData(NotifyType.Silent);
               if (result)
               {
                   OnSaved();
               }
           }
           return result;
       }
       /// <summary>
       /// Gets the quote.
       /// </summary>
       /// <returns></returns>
       protected Quote GetQuote()
       {
           // Looks the quote up by the view's UniqueId.
           var response = Agent.AccountReceivableService.FindQuote(new FindQuoteRequest
           {
               QuoteId = View.UniqueId
           });

           if (!response.Success)
           {
               // On failure a warning is shown, but execution still goes on to read the response's
               // quote list.
               ApplicationManager.MessageShowWarning(response.Message, "Unable to load quote");
           }
           // Returns the first matching quote, or null when the list is empty.
           return response.Quotes.FirstOrDefault();
       }
       /// <summary>
       /// Notifies the changed.
       /// </summary>
       /// <param name="recordState">State of the record.</param>
       protected void NotifyChanged(RecordState recordState)
       {
           // Publishes the current Quote as a one-element list with the given state, which tells
           // other subscribers about accept, reject or other changes.
           ObserverHelper.GetEvent<RecordChangedEvent<Quote>>().Publish(new RecordChangedEventArgs<Quote>(new List<Quote> { Quote }, recordState));
       }
       /// <summary>
       /// Adds the event handlers.
       /// </summary>
       protected virtual void AddEventHandlers()
       {
           // Each subscription here has a matching removal in RemoveEventHandlers; adding one here
           // without the other would leave handlers attached after Dispose.
           View.QuoteControl.GridActionClick += View_GridActionClick;
           View.QuoteControl.LineItemsControl.AddTextHeading += LineItemsControl_AddTextHeading;
           View.QuoteControl.QuoteToChanged += QuoteToChanged;
           View.AcceptQuote += View_AcceptQuote;
           View.RejectQuote += View_RejectQuote;
           // The returned tokens are stored because unsubscribing needs them.
           _acceptQuoteToken = ObserverHelper.GetEvent<AcceptQuoteEvent>().Subscribe(QuoteAccepted);
           _rejectQuoteToken = ObserverHelper.GetEvent<RejectQuoteEvent>().Subscribe(QuoteRejected);
       }
       /// <summary>
       /// Removes the event handlers.
       /// </summary>
       protected virtual void RemoveEventHandlers()
       {
           // Mirrors AddEventHandlers one for one, and is called from Dispose when disposing is
           // true.
           View.QuoteControl.GridActionClick -= View_GridActionClick;
           View.QuoteControl.LineItemsControl.AddTextHeading -= LineItemsControl_AddTextHeading;
           View.QuoteControl.QuoteToChanged -= QuoteToChanged;
           View.AcceptQuote -= View_AcceptQuote;
           View.RejectQuote -= View_RejectQuote;
           ObserverHelper.GetEvent<AcceptQuoteEvent>().Unsubscribe(_acceptQuoteToken);
           ObserverHelper.GetEvent<RejectQuoteEvent>().Unsubscribe(_rejectQuoteToken);

       }
       /// <summary>
       /// Views the grid action click.
       /// </summary>
       /// <param name="sender">The sender.</param>
       /// <param name="buttonType">Type of the button.</param>
       /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
       /// <exception cref="System.NotImplementedException"></exception>
       void View_GridActionClick(object sender, ButtonType buttonType, EventArgs e)
       {
           // Grid buttons map to add, edit and delete; any other button type throws
           // NotImplementedException.
           switch (buttonType)
           {
               case ButtonType.Add:
                   {
                       OnAddLineItem();
                       break;
                   }
               case ButtonType.Edit:
                   {
                       OnEditLineItem();
                       break;
                   }
               case ButtonType.Delete:
                   {
                       OnDeleteLineItem();
                       break;
                   }
               default:
                    throw new NotImplementedException("");
           }
       }

       /// <summary>
       /// Quotes to changed.
       /// </summary>
       /// <param name="sender">The sender.</param>
       /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
       private void QuoteToChanged(object sender, EventArgs e)
       {
           var res = View.QuoteControl.QuoteTo;
           // An empty Guid triggers no customer lookup, so clearing the quote-to field leaves the
           // payment term as it was.
           if (!res.Equals(Guid.Empty))
           {
               OnCustomerChanged(res);
           }
       }
       /// <summary>
       /// Called when [customer changed].
       /// </summary>
       /// <param name="customerId">The customer id.</param>
       protected void OnCustomerChanged(Guid customerId)
       {
           // Copies the chosen customer's payment term into the control; when the lookup fails or
           // returns no customer the control is left unchanged.
           var response = Agent.AccountReceivableService.FindCustomer(new FindCustomerRequest
           {
               CustomerId = customerId
           });
           var customer = response.Success ? response.Customers.FirstOrDefault() : null;
           if (customer == null)
               return;
           // A missing payment term is written as the default value of its type rather than being
           // skipped.
           View.QuoteControl.PaymentTermId = customer.PaymentTermId.GetValueOrDefault();
       }
       /// <summary>
       /// Handles the reject quote.
       /// </summary>
       /// <param name="sender">The sender.</param>
       /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
       private void View_RejectQuote(object sender, EventArgs e)
       {
           try
           {
               // A No answer returns before the busy state is set, though the finally block still
               // calls ApplicationBusy(false).
               if(ApplicationManager.MessageShowYesNo("Are you sure you want to reject this quote ?","Qualetec workshop")==DialogResult.No)
               {
                   return;
               }

               ApplicationManager.ApplicationBusy(true);
               // The service returns the rejected quote, which then replaces the local one.
               var response = Agent.AccountReceivableService.RejectQuote(new RejectQuoteRequest
               {
                   QuoteId = Quote.Id
               });


               if (!response.Success)
               {
                   ApplicationManager.MessageShowWarning(response.Message, "Unable to reject quote");
                   return;
               }
               // The local view is locked first, then other views learn of the rejection through a
               // Rejected record change.
               OnQuoteRejected(response.Quote);
               NotifyChanged(RecordState.Rejected);
           }
           finally
           {
               ApplicationManager.ApplicationBusy(false);
           }
       }
       /// <summary>
       /// Handles the accept quote.
       /// </summary>
       /// <param name="sender">The sender.</param>
       /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
       private void View_AcceptQuote(object sender, EventArgs e)
       {
           try
           {
               // Same confirmation pattern as rejection; No returns at once.
               if (ApplicationManager.MessageShowYesNo("Are you sure you want to accept this quote ?", "Qualetec workshop") == DialogResult.No)
               {
                   return;
               }

               ApplicationManager.ApplicationBusy(true);
               // Accepting yields a work order instead of an updated quote.
               var response = Agent.AccountReceivableService.AcceptQuote(new AcceptQuoteRequest
               {
                   QuoteId = Quote.Id
               });


               if (!response.Success)
               {
                   ApplicationManager.MessageShowWarning(response.Message, "Unable to accept quote");
                   return;
               }
               // No Rejected-style notification is sent here; OnQuoteAccepted publishes the quote
               // as Deleted instead.
               OnQuoteAccepted(response.WorkOrder);
           }
           finally
           {
               ApplicationManager.ApplicationBusy(false);
           }
       }
       /// <summary>
       /// Called when [quote accepted].
       /// </summary>
       /// <param name="workOrder">The work order.</param>
       private void OnQuoteAccepted(WorkOrder workOrder)
       {
           // Opens the new work order for editing through the work order manager.
           ApplicationManager.Manager<IWorkOrderManager>().Execute(new EditCommand(new WorkOrderCommandInfo
                   {
                       UniqueId = workOrder.Id
                   }));

          // The quote is published as Deleted, and the work order as Saved, so lists of quotes and
          // work orders can update.
          NotifyChanged(RecordState.Deleted);
          ObserverHelper.GetEvent<RecordChangedEvent<WorkOrder>>().
             Publish(new RecordChangedEventArgs<WorkOrder>(new[] { workOrder }, RecordState.Saved));
          // Listeners of ItemExecuted get the quote id with ParentOnly saving, the same arguments
          // QuoteAccepted uses.
          if (ItemExecuted != null)
          {
              ItemExecuted(
                  new Qualetec.Windows.Args.ItemExecuteEventArgs(Quote.Id, SavingType.ParentOnly));
          }
       }
       /// <summary>
       /// Prepares the default values.
       /// </summary>
       protected void PrepareDefaultValues()
       {
           // Passes the presenter's IncludeInActiveCustomer setting through to the control; a
           // derived presenter has to set it before PreparePresenter for it to take effect.
           View.QuoteControl.IncludeInActiveCustomer = IncludeInActiveCustomer;
           // The quote, delivery and expiry dates all start at the current local time.
           View.QuoteControl.QuoteDate = DateTime.Now;
           View.QuoteControl.DeliveryDate = DateTime.Now;
           View.QuoteControl.ExpiryDate = DateTime.Now;
           // The tax type comes from the company information fetched by one service call on every
           // prepare.
           var customerInfoResponse = Agent.CompanyService.GetCompanyInformation(new Qualetec.DorlaBex.Service.Common.Request.CompanyInfoRequest());
           View.QuoteControl.TaxType = customerInfoResponse.CompanyInfo.TaxType;
       }
       /// <summary>
       /// Quotes the accepted.
       /// </summary>
       /// <param name="args">The <see cref="Qualetec.Windows.Common.Events.AcceptQuoteEventArgs"/> instance containing the event data.</param>
       private void QuoteAccepted(AcceptQuoteEventArgs args)
       {
           // Handles acceptance published by other views; it acts only when a quote is loaded and
           // its id matches the accepted quote's id.
           if(Quote!=null)
           {
               if(args.Quote.Id.Equals(Quote.Id) && ItemExecuted!=null)
               {
                   ItemExecuted(new Qualetec.Windows.Args.ItemExecuteEventArgs(Quote.Id, SavingType.ParentOnly));
               }
           }
       }
       /// <summary>
       /// Quotes the rejected.
       /// </summary>
       /// <param name="args">The <see cref="Qualetec.Windows.Common.Events.RejectQuoteEventArgs"/> instance containing the event data.</param>
       private void QuoteRejected(RejectQuoteEventArgs args)
       {
           // Rejections published by other views share the same locking path as local rejection.
           OnQuoteRejected(args.Quote);
       }
       /// <summary>
       /// Called when a quote has been rejected.
       /// </summary>
       /// <param name="rejectedQuote">The rejected quote.</param>
       private void OnQuoteRejected(Quote rejectedQuote)
       {
           // Nothing happens unless a quote is loaded and the rejected quote has the same id.
           if(Quote!=null)
           {
               if (rejectedQuote.Id.Equals(Quote.Id))
               {
                   try
                   {
                       // Rebinding is bracketed by Begin/EndDataBinding, with EndDataBinding in
                       // finally so it runs even if rebinding throws.
                       View.BeginDataBinding();
                       // The rejected quote replaces the local one before rebinding, so
                       // InitializeQuote sees its new status and recomputes the accept/reject
                       // buttons and totals.
                       Quote = rejectedQuote;
                       InitializeQuote();
                       // After rejection, line items can no longer be added, edited or deleted,
                       // and the quote fields are made read-only.
                       View.QuoteControl.LineItemsControl.AllowAdd = false;
                       View.QuoteControl.LineItemsControl.AllowEdit = false;
                       View.QuoteControl.LineItemsControl.AllowDelete = false;
                       View.AllowModifyField = false;

                   }
                   finally
                   {
                       View.EndDataBinding();
                   }


               }
           }
       }
       /// <summary>
       /// Gets the default pricing level of the customer.
       /// </summary>
       /// <param name="customerId">The customer id.</param>
       /// <returns></returns>
       private int? GetCustomerDefaultPricingLevel(Guid customerId)
       {
           // Looks up the customer to read its default pricing level for new line items.
           var response = Agent.AccountReceivableService.FindCustomer(new FindCustomerRequest
           {
               CustomerId = customerId
           });
         
           if (!response.Success)
           {
              // A failed lookup yields null, so the line item gets no default pricing level.
              return null;
           }
           return response.Customers.FirstOrDefault().DefaultPricingLevel;
         
       }
       /// <summary>
       /// Releases unmanaged and - optionally - managed resources.
       /// </summary>
       /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
       protected override void Dispose(bool disposing)
       {
           // Handlers are removed only on explicit disposal, before the base class releases its
           // own resources.
           if (disposing)
           {
               RemoveEventHandlers();
           }
           base.Dispose(disposing);
       }        
    }
}
