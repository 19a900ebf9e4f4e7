/*
 * Builder of the booking diary.
 */
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presentation.Booking.Forms;

namespace Qualetec.Windows.Presentation.Booking
{
    /// <summary>
    /// Its only own step is creating the form; all other building is inherited from
    /// AutoFormBuilder.
    /// </summary>
    public class BookingFormBuilder : AutoFormBuilder
    {
        public BookingFormBuilder(IFormInformation formInfo) : base(formInfo)
        {
        }

        protected override QualetecForm CreateForm()
        {
            // Stores the new ManageBookingForm in the Form property before returning it, so the
            // builder keeps the same instance it hands back.
            Form = new ManageBookingForm();
            return Form;
        }
    }
}
