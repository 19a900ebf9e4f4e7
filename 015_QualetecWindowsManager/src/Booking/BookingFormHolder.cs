/*
 * Supplies the booking form's holder by passing a fixed Guid to the FormHolder base and setting
 * the form name shown for it.
 */
using System;
using Qualetec.Windows.Common.Manager;
using System.Windows;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Presenter.Booking;
using Qualetec.Windows.View.Booking;

namespace Qualetec.Windows.Manager.Booking
{
    public class BookingFormHolder : FormHolder
    {
        public BookingFormHolder()
            : base(new Guid("95647808-E786-4F7E-91E6-196C062E6112" ))
        {
            FormName = "Booking Dairy";
        }
    }
}
