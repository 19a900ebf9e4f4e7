/*
 * Declares the quote editing surface that a quote form exposes. Header fields such as number,
 * dates, customer, contact, vehicle and payment term are read and written through get/set
 * properties. Subtotal, TaxTotal, Total and TaxType are setter-only, so values can be pushed in
 * but can't be read back through this interface. Line items sit behind LineItemsControl, and
 * DataNeeded hands subscribers a dictionary from quote DTOs to line item DTO arrays.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Qualetec.Windows.Controls.Button;
using Qualetec.Windows.View.LineItem;
using DTO = Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Common;

namespace Qualetec.Windows.View.Quote
{
    public interface IQuoteControl
    {
        /// <summary>
        /// DataObjectField(false) marks each tagged member as a bindable data field that is not a
        /// primary key; DefaultQuoteTo and Total carry no such tag.
        /// </summary>
        [DataObjectField(false)]
        string QuoteNumber { get; set; }

        [DataObjectField(false)]
        DateTime QuoteDate { get; set; }

        [DataObjectField(false)]
        Guid CustomerId { get; set; }

        /// <summary>
        /// ContactId is the only nullable id in the header, so a quote can have no contact, while
        /// customer, vehicle and payment term ids are plain Guids.
        /// </summary>
        [DataObjectField(false)]
        Guid? ContactId { get; set; }

        [DataObjectField(false)]
        Guid VehicleId { get; set; }

        [DataObjectField(false)]
        Guid PaymentTermId { get; set; }

        [DataObjectField(false)]
        DateTime DeliveryDate { get; set; }

        [DataObjectField(false)]
        DateTime ExpiryDate { get; set; }

        [DataObjectField(false)]
        Guid QuoteTo { get; set; }

        Guid DefaultQuoteTo { get; set; }

        [DataObjectField(false)]
        string InsurancePolicyNumber { get; set; }

        [DataObjectField(false)]
        string Memo { get; set; }

        [DataObjectField(false)]
        string Reference { get; set; }

        ILineItemGrid LineItemsControl { get; }

        [DataObjectField(false)]
        decimal Subtotal { set; }

        [DataObjectField(false)]
        decimal TaxTotal { set; }

        decimal Total { set; }

        event ButtonClickEventHandler GridActionClick;

        event Action<Dictionary<DTO.Quote, DTO.LineItem[]>> DataNeeded;

        event EventHandler QuoteToChanged;
        void InitialFocus();
        bool AllowEditCustomer { set; }
        /// <summary>
        /// The bool? lets a caller pass null as a third state besides true and false.
        /// </summary>
        bool? IncludeInActiveCustomer { set; }


        string TaxType { set; }

    }
}
