/*
 * Defines the work order edit form. It holds the header fields, the customer, contact, vehicle and
 * payment term ids, dates and status, and it embeds line-item and technician grids. Totals and the
 * tax type are pushed in as write-only values. Events report grid and technician button presses,
 * an invoice-to change, and a request for related data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Controls.Button;
using Qualetec.Windows.View.LineItem;

namespace Qualetec.Windows.View.WorkOrder
{
    public interface IWorkOrderControl
    {
        event ButtonClickEventHandler GridActionClick;
        event ButtonClickEventHandler MechanicActionClick;

        /// <summary>
        /// The handler receives a dictionary mapping each work order to its line-item array. DTO
        /// names are fully qualified because the WorkOrder namespace shares the name.
        /// </summary>
        event Action<Dictionary<DorlaBex.Service.Common.DTO.WorkOrder,DorlaBex.Service.Common.DTO.LineItem[]>> DataNeeded;
        event EventHandler InvoiceToChanged;

        [DataObjectField(false)]
        string WorkOrderNumber { get; set; }

        [DataObjectField(false)]
        DateTime WorkOrderDate { get; set; }

        [DataObjectField(false)]
        Guid CustomerId { get; set; }

        /// <summary>
        /// Nullable, so a work order may have no contact.
        /// </summary>
        [DataObjectField(false)]
        Guid? ContactId { get; set; }

        [DataObjectField(false)]
        Guid VehicleId { get; set; }

        [DataObjectField(false)]
        Guid PaymentTermId { get; set; }

        [DataObjectField(false)]
        DateTime? DueDate { get; set; }

        [DataObjectField(false)]
        string Memo { get; set; }

        [DataObjectField(false)]
        string Reference { get; set; }

        /// <summary>
        /// InvoiceTo is a bindable field, while DefaultInvoiceTo carries no attribute.
        /// InvoiceToChanged reports changes.
        /// </summary>
        [DataObjectField(false)]
        Guid InvoiceTo { get; set; }

        Guid DefaultInvoiceTo { get;set;}

        [DataObjectField(false)]
        string InsuranceClaimNumber { get; set; }

        [DataObjectField(false)]
        int StatusId { get; set; }

        /// <summary>
        /// Nullable&lt;int&gt; is the same as int?, so no job type is allowed.
        /// </summary>
        [DataObjectField(false)]
        Nullable<int> JobType { get; set;}

        ILineItemGrid LineItemsControl { get; }

        /// <summary>
        /// A separate grid of employee jobs, with its own MechanicActionClick event above.
        /// </summary>
        IWorkOrderTechnicianGrid MechanicControl { get; }

        [DataObjectField(false)]
        decimal Subtotal { set; }

        [DataObjectField(false)]
        decimal TaxTotal { set; }

        /// <summary>
        /// Here Total carries DataObjectField, unlike the template controls.
        /// </summary>
        [DataObjectField(false)]
        decimal Total { set; }

        string TaxType { set; }

        void InitialFocus();

        bool AllowEditCustomer { set;}

        /// <summary>
        /// Nullable&lt;bool&gt; allows a third, unset state in addition to true and false.
        /// </summary>
        Nullable<bool> IncludeInActiveCustomer { set;}

    }
}
