/*
 * Adds a text heading line: it creates the heading record and sends it to the line item service,
 * placed relative to an adjacent record when one is given. It then publishes the heading as added
 * and the other lines the server returned as changed, and raises Executed with the new heading's
 * id.
 */
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.View.LineItem;
using System;
using System.Linq;

namespace Qualetec.Windows.Presenter.LineItem
{
    using LineItem = Qualetec.DorlaBex.Service.Common.DTO.LineItem;

    public class AddTextHeadingPresenter : TextHeadingPresenter
    {
        public override event ExecuteItemHandler Executed;

        public AddTextHeadingPresenter(Command command)
            : base(command)
        {
        }

        #region Overrides
        protected override void ProcessDataTobeSaved()
        {
            // The record must exist before base.ProcessDataTobeSaved, which copies the view's
            // heading text into it.
            TextHeader = LineItem.CreateNew();
            TextHeader.LineItemSubType = (int)TordeMex.LineItemSubType.TextHeader;
            TextHeader.ActionId = CommandInfo.ActionId;
            TextHeader.LineItemType = (int)CommandInfo.LineItemType;
            
            base.ProcessDataTobeSaved();
        }

        protected override bool Execute()
        {
            AddLineItemResponse response = Agent.LineItemService.AddLineItem(
                new AddLineItemRequest() { LineItems = new[] { TextHeader } 
                                            , InsertAt = CommandInfo.AdjuscentRecordId == null ? null : (TordeMex.SequenceCommand?)TordeMex.SequenceCommand.AboveParent
                                            , AdjuscentRecordId = CommandInfo.AdjuscentRecordId});

            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to save text heading");
            }
            else
            {
                // The response holds the heading plus other lines the insert touched; the heading
                // is picked out by its id, and the rest are kept to publish as changed.
                TextHeader = response.LineItems.Where(l => l.Id.Equals(TextHeader.Id)).First();
                AffectedLineItems = response.LineItems.Where(l => l.Id != TextHeader.Id).ToList();
            }
            return response.Success;
        }


        protected override void OnSaved()
        {
            // The other lines are published as changed before the heading itself is published as
            // added.
            ObserverHelper.GetEvent<RecordChangedEvent<LineItem>>().Publish(new RecordChangedEventArgs<LineItem>(AffectedLineItems, RecordState.Change));
            NotifyChange(RecordState.Add);
            
            if (Executed != null)
            {
                Executed(TextHeader.Id);
            }
        }
        #endregion

    }
}
