/*
 * The sent-message search criteria: a date range; Search is raised by its button.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.SMS;

namespace Qualetec.Windows.Presentation.SMS.Controls
{
    /// <summary>
    /// Search criteria for the sent SMS log: a date filter of the SmsLog kind and a Search button.
    /// </summary>
    public class FindSmsSentControl : DateSearchControl, IFindSmsSentControl
    {
        public FindSmsSentControl()
        {
            DateFilter(TordeMex.FilterDateType.SmsLog);
            var search = Field("", new Button { Text = "&Search" });
            // Search is raised only when the dates pass DatesValid, so an invalid range never
            // reaches the presenter.
            search.Click += (s, e) => { if (Search != null && DatesValid()) Search(this, e); };
            Height = 100;
        }

        public event EventHandler Search;
        public event EventHandler Clear;
    }
}
