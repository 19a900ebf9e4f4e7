/*
 * Work order version of LineItemGrid that allows ticking only lines that have a supplier.
 * Single-row ticks are checked after the base handling and reverted with a warning, while the
 * header tick is applied only to rows that qualify.
 */
namespace Qualetec.Windows.Desktop.Controls.LineItem
{
    using Qualetec.DorlaBex.Service.Common.DTO;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    public class WorkOrderLineItemGrid : LineItemGrid
    {
        public WorkOrderLineItemGrid()
        {

        }

        public override void Setup()
        {
            // GridName is set before base.Setup runs so the base setup sees this grid's name.
            this.GridName = "grdWorkOrderLineItem";
            base.Setup();
        }

        protected override void OnTickCellValueChanged(DataGridViewCellValueEventArgs args)
        {
            base.OnTickCellValueChanged(args);
            var row = this.GridResult.Rows[args.RowIndex];
            var line = row.DataBoundItem as LineItem;
            // GetValueOrDefault makes a null SupplierId equal Guid.Empty, so both a missing id and
            // an empty id count as no supplier.
            if(line.SupplierId.GetValueOrDefault() == Guid.Empty)
            {
                ApplicationManager.MessageShowWarning("Selected line item has no supplier", "Line Item");
                // The edit is committed before the cell is set back to false.
                this.GridResult.EndEdit();
                row.Cells[this.Tick.Index].Value = false;
            }
        }

        protected override void OnAllTickValueChanged()
        {
            if (this.GridResult.Rows.Count > 0)
            {
                foreach(var row in this.GridResult.Rows.Cast<DataGridViewRow>())
                {
                    var line = row.DataBoundItem as LineItem;
                    // Rows without a supplier keep their current tick value when the header tick
                    // changes.
                    if(line.SupplierId.GetValueOrDefault() != Guid.Empty)
                    {
                        row.Cells[this.Tick.Index].Value = this.TickHeaderTicked;
                    }                    
                }
            }
        }
    }
}
