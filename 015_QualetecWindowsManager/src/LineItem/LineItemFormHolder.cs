/*
 * Registers the line item form with the form-holder base under a fixed GUID and the display name
 * "Line Item".
 */
using Qualetec.Windows.Interfaces;
using System;

namespace Qualetec.Windows.Manager.LineItem
{
    public class LineItemFormHolder : FormHolder
    {
        public LineItemFormHolder()
            : base(Guid.Parse("B6515D16-9398-405F-9374-4069861CD28B"))
        {
            this.FormName = "Line Item";
        }
    }
}
