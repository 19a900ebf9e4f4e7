/*
 * Holds GST return query inputs: a Start to End date range, an integer GstMethod, and debit and
 * credit adjustments.
 */
using System;


namespace Qualetec.Windows.View.GST
{
    public interface IGstReturnQueryControl
    {
        DateTime Start { get; set; }
        DateTime End { get; set; }
        int GstMethod { get; set; }
        decimal DebitAdjustment { get; set; }
        decimal CreditAdjustment { get; set; }
    }
}
