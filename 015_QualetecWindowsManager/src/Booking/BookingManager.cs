/*
 * Specializes AutoManager for bookings: the constructor hands a new BookingFormHolder to the base,
 * and the overrides supply a BookingFormBuilder and a search presenter. The presenter is built
 * from the form held by the command's builder, so command.FormBuilder must be set before
 * CreateSearchPresenter runs, or the member access throws.
 */
using System.Windows;
using Qualetec.Windows.Presentation.Booking;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Builder;
using TraceLevel=System.Diagnostics.TraceLevel;
using TraceSwitch=System.Diagnostics.TraceSwitch;
using Qualetec.Windows.Presentation;
using System.Diagnostics;
using Qualetec.Windows.Presenter.Booking;
using Qualetec.Windows.View.Booking;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Presenter;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Manager.Contracts;

namespace Qualetec.Windows.Manager.Booking
{
    #region Manager
    public class BookingManager : AutoManager, IBookingManager
    {
        public BookingManager()
            :base(new BookingFormHolder())
        {
        }

        #region overrides

            /// <summary>
            /// The optional command argument is ignored; only formInfo reaches the builder.
            /// </summary>
            protected override FormBuilder CreateFormBuilder(IFormInformation formInfo, Qualetec.Windows.Commands.Command command = null)
            {
                return new BookingFormBuilder(formInfo);
            }

            public override IPresenter CreateSearchPresenter(Qualetec.Windows.Commands.Command command, Qualetec.Windows.CommandInfos.ICommandInfo commandInfo)
            {
                // The as casts yield null instead of throwing when the form is not an
                // IManageBookingView or the info is not a BookingCommandInfo, and the presenter
                // receives that null.
                return new SearchBookingPresenter(command.FormBuilder.Form as IManageBookingView, commandInfo as BookingCommandInfo);
            }

        #endregion overrides
    }
    #endregion
}
