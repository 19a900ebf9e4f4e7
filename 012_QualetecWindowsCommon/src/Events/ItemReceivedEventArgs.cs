/*
 * Event data pairing a purchase order with an array of line items. Both are set once in the
 * constructor, and the properties have private setters.
 */
using System;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.Windows.Common.Events
{
    public class ItemReceivedEventArgs : EventArgs
    {
        public ItemReceivedEventArgs(PurchaseOrder order, LineItem[] lineItems)
        {
            Order = order;
            LineItems = lineItems;
        }
        public PurchaseOrder Order { get; private set; }
        public LineItem[] LineItems { get; private set; }
    }
}
