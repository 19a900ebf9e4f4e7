/*
 * Edits an existing text heading line. PreparePresenter loads the heading by the view's UniqueId
 * before the base prepares the view, and InitializeData shows its description as the heading text.
 * The inherited ProcessDataTobeSaved writes the edited text back, Execute sends it as an update,
 * and OnSaved raises Executed with the heading's id and publishes it as changed.
 */
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Observer;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Interfaces;
using System;
using System.Linq;

namespace Qualetec.Windows.Presenter.LineItem
{
    using LineItem = Qualetec.DorlaBex.Service.Common.DTO.LineItem;

    public class EditTextHeadingLineItemPresenter : TextHeadingPresenter
    {
        public override event ExecuteItemHandler Executed;

        public EditTextHeadingLineItemPresenter(Command command)
            : base(command)
        {
        }

        #region Overrides

        public override void PreparePresenter()
        {
            // Loaded before base.PreparePresenter runs; TextHeader stays null when no line is
            // found.
            TextHeader = GetLineItem(View.UniqueId);
            base.PreparePresenter();
        }

        protected override void InitializeData()
        {
            try
            {
                View.BeginDataBinding();

                // With no heading loaded, the view's text is left as it is.
                if (TextHeader != null)
                {
                    View.TextHeading = TextHeader.ProductDescription;
                }

                base.InitializeData();
            }
            finally
            {
                View.EndDataBinding();
            }
        }


        protected override bool Execute()
        {
            UpdateLineItemResponse response = Agent.LineItemService.UpdateLineItem(
                new UpdateLineItemRequest() { LineItems = new[] { TextHeader } });

            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to save text heading");
            }
            // Unlike the add presenter, this keeps the local TextHeader rather than replacing it
            // with the server's copy.
            return response.Success;
        }

        protected override void OnSaved()
        {
            if (Executed != null)
            {
                Executed(TextHeader.Id);
            }

            NotifyChange(RecordState.Change);
        }

        #endregion

        #region Private methods

        private LineItem GetLineItem(Guid id)
        {
            FindLineItemResponse response = Agent.LineItemService.FindLineItem(
                new FindLineItemRequest() { LineItemIds = new[] { id } });

            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to load lineitems");
            }
            // A missing list and an empty one both give null.
            return response.LineItems != null ? response.LineItems.FirstOrDefault() : null;
        }

        #endregion
    }
}
