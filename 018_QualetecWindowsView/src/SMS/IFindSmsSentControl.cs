/*
 * Declares date range criteria for sent messages; all four values are nullable, so any can be left
 * unset.
 */
using System;

namespace Qualetec.Windows.View.SMS
{
    public interface IFindSmsSentControl
    {
        event EventHandler Search;
        event EventHandler Clear;

        Nullable<int> DateTypeFilter { get; set; }

        Nullable<DateTime> StartDate { get; set; }

        Nullable<DateTime> EndDate { get; set; }

        Nullable<int> Period { get; set; }
    }
}
