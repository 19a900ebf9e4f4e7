/*
 * Connects a LineItemGrid's move buttons, selection changes and cell edits to the line item
 * service, then republishes what the service returns. The constructor stores the grid, looks up
 * its form as an IModeView, turns off all four move actions and then subscribes the handlers.
 * Selection changes turn the move actions back on according to whether the selected line has
 * neighbours. Move clicks send the selected ids with a sequence command, and edits send the single
 * changed line. On success, both publish the returned items as a Modified RecordChangedEvent; on
 * failure, they show a warning.
 */
namespace Qualetec.Windows.Desktop.Controls.LineItem.Controllers
{
    using Qualetec.Observer;
    using Qualetec.Observer.EventArgs;
    using Qualetec.Observer.EventNotification;
    using Qualetec.Windows.Interfaces;
    using Qualetec.DorlaBex.Proxy;
    using Qualetec.DorlaBex.Service.Common.DTO;
    using Qualetec.DorlaBex.Service.Common.Request;
    using Qualetec.DorlaBex.Service.Common.Response;
    using System;
    using System.Linq;
    using System.Windows.Forms;

    public class LineItemGridController
    {
        private LineItemGrid lineItemGrid;

        /// <summary>
        /// Last selected line, replaced only when the grid's selection moves to a line with a
        /// different Id.
        /// </summary>
        private LineItem _selectedItem;
        private IModeView _form;


        public LineItemGridController(LineItemGrid lineItemGrid)
        {
            this.lineItemGrid = lineItemGrid;
            // FindForm runs during construction, so the grid must already be on a form that
            // implements IModeView for the selection handler to read FormMode.
            _form = lineItemGrid.FindForm() as IModeView;

            this.InitializeControls();
            this.AddEventHandlers();
        }

        private void InitializeControls()
        {
            // Every move action starts disabled and stays so until a selection change is handled.
            this.lineItemGrid.AllowMoveUp = false;
            this.lineItemGrid.AllowMoveDown = false;
            this.lineItemGrid.AllowMoveTop = false;
            this.lineItemGrid.AllowMoveBottom = false;
        }

        private void AddEventHandlers()
        {
            this.lineItemGrid.MoveUp += this.lineItemGrid_MoveUp;
            this.lineItemGrid.MoveDown += this.lineItemGrid_MoveDown;
            this.lineItemGrid.MoveTop += this.lineItemGrid_MoveTop;
            this.lineItemGrid.MoveBottom += this.lineItemGrid_MoveBottom;
            this.lineItemGrid.SelectionChanged += this.lineItemGrid_SelectionChanged;
            this.lineItemGrid.LineItemChanged += this.LineItemGrid_LineItemChanged;
            // Handling the grid's own Disposed event lets the controller detach all its handlers
            // when the grid goes away.
            this.lineItemGrid.Disposed += this.lineItemGrid_Disposed;
        }

        private void RemoveEventHandlers()
        {
            this.lineItemGrid.MoveUp -= this.lineItemGrid_MoveUp;
            this.lineItemGrid.MoveDown -= this.lineItemGrid_MoveDown;
            this.lineItemGrid.MoveTop -= this.lineItemGrid_MoveTop;
            this.lineItemGrid.MoveBottom -= this.lineItemGrid_MoveBottom;
            this.lineItemGrid.SelectionChanged -= this.lineItemGrid_SelectionChanged;
            this.lineItemGrid.LineItemChanged -= this.LineItemGrid_LineItemChanged;
            this.lineItemGrid.Disposed -= this.lineItemGrid_Disposed;         
        }

        /// <summary>
        /// Each of the four move handlers passes one SequenceCommand value to MoveItems.
        /// </summary>
        private void lineItemGrid_MoveBottom(object sender, EventArgs e)
        {
            this.MoveItems(TordeMex.SequenceCommand.Bottom);
        }

        private void lineItemGrid_MoveTop(object sender, EventArgs e)
        {
            this.MoveItems(TordeMex.SequenceCommand.Top);
        }

        private void lineItemGrid_MoveDown(object sender, EventArgs e)
        {
            this.MoveItems(TordeMex.SequenceCommand.Down);
        }

        private void lineItemGrid_MoveUp(object sender, EventArgs e)
        {
            this.MoveItems(TordeMex.SequenceCommand.Up);
        }

        private void lineItemGrid_SelectionChanged(object sender, EventArgs e)
        {
            // Selections raised while the grid is binding data are ignored, so the move flags are
            // not toggled mid-load.
            if(this.lineItemGrid.IsBinding)
            {
                return;
            }

            // In Search mode the move flags are left as they are.
            if(this._form.FormMode == FormMode.Search)
            {
                return;
            }
            
            if(this.lineItemGrid.SelectedLineItem ==null)
            {
                return;
            }

            if(_selectedItem == null || this._selectedItem.Id != this.lineItemGrid.SelectedLineItem.Id)
            {
                this._selectedItem = this.lineItemGrid.SelectedLineItem;
            }

            if(this._selectedItem != null)
            {
                // For lines A, B, C with B selected, valueBefore is A and valueAfter is C. With A
                // selected, TakeWhile yields nothing, so valueBefore is null and valueAfter is B.
                var valueBefore = this.lineItemGrid.LineItems.TakeWhile(x => x.Id != this._selectedItem.Id).LastOrDefault();
                var valueAfter = this.lineItemGrid.LineItems.SkipWhile(x => x.Id != this._selectedItem.Id).Skip(1).FirstOrDefault();

                // A lone line has no neighbours, so every move action is disabled.
                if(valueBefore == null && valueAfter == null)
                {
                    this.lineItemGrid.AllowMoveTop = false;
                    this.lineItemGrid.AllowMoveUp = false;
                    this.lineItemGrid.AllowMoveBottom = false;
                    this.lineItemGrid.AllowMoveDown = false;
                    return;
                }

                // Top and Up share one condition and Bottom and Down share the other, so a first
                // line can move down but not up.
                this.lineItemGrid.AllowMoveTop = valueBefore != null;
                this.lineItemGrid.AllowMoveUp = valueBefore != null;

                this.lineItemGrid.AllowMoveBottom = valueAfter != null;
                this.lineItemGrid.AllowMoveDown = valueAfter != null;
            }
            else
            {
                this.lineItemGrid.AllowMoveTop = false;
                this.lineItemGrid.AllowMoveUp = false;
                this.lineItemGrid.AllowMoveBottom = false;
                this.lineItemGrid.AllowMoveDown = false;
            }
            
        }

        private void LineItemGrid_LineItemChanged(LineItem lineItem)
        {
            if(lineItem != null)
            {
                // A null line is ignored; otherwise the edited line is wrapped in a one-element
                // array for the request.
                var response = Agent.LineItemService.UpdateLineItem(new UpdateLineItemRequest { LineItems = new LineItem[] { lineItem } });
                if(!response.Success)
                {
                    ApplicationManager.MessageShowWarning(response.Message, "Unable to update line item");
                }
                else
                {
                    // Subscribers receive the items returned by the service, not the locally
                    // edited object.
                    this.NotifyChanges(response.LineItems);                    
                }
            }
        }

        private void MoveItems(TordeMex.SequenceCommand sequenceCommand)
        {
            // Unlike the selection handler, this acts on every selected line, and an empty
            // selection sends no request.
            var lineItems = this.lineItemGrid.SelectedLineItems;
            if (!lineItems.Any())
            {
                return;
            }

            // The request carries the command as its int value alongside the ids of all selected
            // lines.
            var response = Agent.LineItemService.ChangeSequence(new ChangeSequenceRequest
            {
                LineItemsIds = lineItems.Select(l => l.Id).ToArray(),
                SequenceCommand = (int)sequenceCommand
            });

            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to move line item");
            }
            else
            {
                var responseItems = response.LineItems;
                this.NotifyChanges(responseItems);
            }
        }

        private void NotifyChanges(LineItem[] lineItems)
        {
            // Every change from this controller is published with RecordState.Modified.
            ObserverHelper
                    .GetEvent<RecordChangedEvent<LineItem>>()
                    .Publish(new RecordChangedEventArgs<LineItem>(lineItems, RecordState.Modified));
        }

        private void lineItemGrid_Disposed(object sender, EventArgs e)
        {
            this.Dispose();
        }

        /// <summary>
        /// Disposing only detaches the grid event handlers and leaves the grid itself alone.
        /// </summary>
        private void Dispose()
        {
            this.RemoveEventHandlers();
        }
    }
}
