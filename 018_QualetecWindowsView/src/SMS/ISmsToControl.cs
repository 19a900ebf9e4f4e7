/*
 * Declares the recipient selector holding an array of ContactSummary, an embedded contact grid and
 * select, add mobile and contact button events.
 */
using System;
using Qualetec.Windows.Controls.Button;
using DTO = Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.Windows.View.SMS
{
    public interface ISmsToControl
    {
        event EventHandler SelectTo;

        event EventHandler AddMobile;

        DTO.ContactSummary[] SmsTos { get; set; }

        ISmsContactGrid ContactGrid { get; }

        event ButtonClickEventHandler ButtonContactClick;
    }
}
