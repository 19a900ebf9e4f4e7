/*
 * Keeps a date widget's period selector and its start and end date pickers consistent, and checks
 * the combination before use. The constructor wires handlers to the period combo, both date
 * pickers and the widget's Disposed event. Choosing a period runs OnPeriodChanged, which either
 * reduces the widget to a single date or shows both pickers and fills a default range. Editing
 * either date recomputes the other end of the range for the current period through
 * SetDateRangeDefaultValue, which detaches the date handlers while it writes so that any
 * ValueChanged its own writes raise does not re-enter it. IsValid is called on its own and reports
 * the first missing field with a tooltip.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Qualetec.Windows.Desktop.Controls.CustomDate
{
    public class DateWidgetController
    {
        private DateWidget dateWidget;
        /// <summary>
        /// How long, in milliseconds, each validation tooltip in IsValid stays on screen; 3000 is
        /// three seconds.
        /// </summary>
        private int TooltipDelay = 3000;


        /// <summary>
        /// Wiring happens here, so the widget's PeriodCombo, StartDateControl and EndDateControl
        /// must already exist when the controller is created.
        /// </summary>
        public DateWidgetController(DateWidget dateWidget)
        {
            this.dateWidget = dateWidget;
            InitializeControls();
        }

        private void InitializeControls()
        {
            AddEventHandlers();
        }

        private void AddEventHandlers()
        {
            dateWidget.PeriodCombo.SelectedIndexChanged += PeriodCombo_SelectedIndexChanged;
            dateWidget.StartDateControl.ValueChanged += StartDateControl_ValueChanged;
            dateWidget.EndDateControl.ValueChanged += EndDateControl_ValueChanged;

            // Listening for Disposed lets the controller detach itself from the child controls
            // when the widget goes away.
            dateWidget.Disposed += dateWidget_Disposed;
        }

        /// <summary>
        /// Mirrors AddEventHandlers one for one; a handler added there but not removed here would
        /// stay attached to its control after the widget is disposed.
        /// </summary>
        private void RemoveEventHandlers()
        {
            dateWidget.PeriodCombo.SelectedIndexChanged -= PeriodCombo_SelectedIndexChanged;
            dateWidget.StartDateControl.ValueChanged -= StartDateControl_ValueChanged;
            dateWidget.EndDateControl.ValueChanged -= EndDateControl_ValueChanged;

            dateWidget.Disposed -= dateWidget_Disposed;
        }

        private void PeriodCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnPeriodChanged();
        }

        /// <summary>
        /// With no period selected, GetValueOrDefault passes 0, so what happens then depends only
        /// on whether 0 parses to a period that has a case below.
        /// </summary>
        private void StartDateControl_ValueChanged(object sender, EventArgs e)
        {
            if (dateWidget.StartDate.HasValue)
            {
                SetDateRangeDefaultValue(dateWidget.PeriodCombo.PeriodId.GetValueOrDefault(), InputDate.start);
            }
        }

        private void EndDateControl_ValueChanged(object sender, EventArgs e)
        {
            if (dateWidget.EndDate.HasValue)
            {
                SetDateRangeDefaultValue(dateWidget.PeriodCombo.PeriodId.GetValueOrDefault(), InputDate.end);
            }
        }

        /// <summary>
        /// Single-date periods hide the end picker and start from the current time, while range
        /// periods show both pickers and get a default range; an unselected period leaves
        /// everything as it is.
        /// </summary>
        private void OnPeriodChanged()
        {
            var periodId = dateWidget.PeriodCombo.PeriodId;
            if (!periodId.HasValue) return;
            switch ((TordeMex.DatePeriod)periodId.Value)
            {
                case TordeMex.DatePeriod.Day:
                case TordeMex.DatePeriod.Before:
                case TordeMex.DatePeriod.After:
                    dateWidget.EndDateControl.Visible = false;
                    dateWidget.EndDate = null;
                    // The caption is the enum member's name, so renaming a member changes the text
                    // the user sees.
                    dateWidget.StartDateControl.Caption = ((TordeMex.DatePeriod)periodId.Value).ToString();
                    dateWidget.StartDate = DateTime.Now;
                    break;
                case TordeMex.DatePeriod.Forthnight:
                case TordeMex.DatePeriod.Month:
                case TordeMex.DatePeriod.Range:
                case TordeMex.DatePeriod.Week:
                    dateWidget.EndDateControl.Visible = true;
                    dateWidget.StartDateControl.Caption = "From";
                    dateWidget.EndDateControl.Caption = "To";
                    SetDateRangeDefaultValue(dateWidget.PeriodCombo.PeriodId.GetValueOrDefault(), InputDate.none);
                    break;
            }
        }

        /// <summary>
        /// input names which picker the user just changed (none when the period itself changed);
        /// the other bound is derived from it, and an end date is always pushed to 23:59:59 of its
        /// day.
        /// </summary>
        private void SetDateRangeDefaultValue(int periodId, InputDate input)
        {

            try
            {
                // Removing the date handlers before any write keeps the StartDate and EndDate
                // assignments below from calling back into this method; the finally block puts
                // them back even on the early return.
                SuspendDateChanged();

                DateTime toDay = DateTime.Today;
                TordeMex.DatePeriod tmp;
                // A numeric string that matches no named member still parses, but it then hits no
                // case, so the dates are left unchanged; Day, Before and After also have no case
                // here.
                bool test = Enum.TryParse<TordeMex.DatePeriod>(periodId.ToString(), out tmp);
                if (!test) return;
                switch (tmp)
                {
                    case TordeMex.DatePeriod.Forthnight:
                        {
                            if (input == InputDate.none)
                            {
                                // Today minus 14 days to the midnight after today: if today is day
                                // 20, the range is day 6 00:00 to day 21 00:00.
                                dateWidget.StartDate = toDay.AddDays(-14);
                                dateWidget.EndDate = toDay.AddHours(24);
                            }
                            else if (input == InputDate.start)
                            {
                                if (dateWidget.StartDate != null)
                                {
                                    // Only this local copy is truncated to midnight; StartDate
                                    // keeps whatever time it already had.
                                    DateTime startDate = dateWidget.StartDate.GetValueOrDefault();
                                    startDate = startDate.Date;
                                    // A start on day 1 gives an end of day 14 at 23:59:59,
                                    // fourteen calendar days inclusive.
                                    dateWidget.EndDate = startDate.AddDays(13).AddHours(23).AddMinutes(59).AddSeconds(59);
                                }
                            }
                            else
                            {
                                if (dateWidget.EndDate != null)
                                {
                                    DateTime endDate = dateWidget.EndDate.GetValueOrDefault();
                                    endDate = endDate.Date;
                                    // The reverse of the start case: an end on day 14 gives a
                                    // start of day 1 at 00:00.
                                    dateWidget.StartDate = endDate.AddDays(-13);
                                    dateWidget.EndDate = endDate.AddHours(23).AddMinutes(59).AddSeconds(59);
                                }
                            }
                            break;
                        }
                    case TordeMex.DatePeriod.Month:
                        {
                            if (input == InputDate.none)
                            {
                                // The default is the whole previous calendar month: the first of
                                // last month to the day before the first of this month at
                                // 23:59:59.
                                DateTime firstOfMonth = new DateTime(toDay.Year, toDay.Month, 1);
                                dateWidget.StartDate = firstOfMonth.AddMonths(-1);
                                dateWidget.EndDate = firstOfMonth.AddDays(-1).AddHours(23).AddMinutes(59).AddSeconds(59);
                            }
                            else if (input == InputDate.start)
                            {
                                if (dateWidget.StartDate != null)
                                {
                                    DateTime startDate = dateWidget.StartDate.GetValueOrDefault();
                                    startDate = startDate.Date;
                                    // A start on the 10th gives an end on the 9th of the next
                                    // month at 23:59:59; AddMonths clamps to the last valid day,
                                    // so a start on the 31st of a 31-day month followed by a
                                    // 30-day month ends on the 29th.
                                    dateWidget.EndDate = startDate.AddMonths(1).AddDays(-1).AddHours(23).AddMinutes(59).AddSeconds(59);
                                }
                            }
                            else
                            {
                                if (dateWidget.EndDate != null)
                                {
                                    DateTime endDate = dateWidget.EndDate.GetValueOrDefault();
                                    endDate = endDate.Date;
                                    // An end on the 9th gives a start on the 10th of the previous
                                    // month, the inverse of the start case.
                                    dateWidget.StartDate = endDate.AddMonths(-1).AddDays(1);
                                    dateWidget.EndDate = endDate.AddHours(23).AddMinutes(59).AddSeconds(59);
                                }
                            }
                            break;
                        }
                    case TordeMex.DatePeriod.Range:
                        {
                            {
                                // Range has no fixed length, so the start date is never touched
                                // and input is ignored; only the end date is moved to the last
                                // second of its day.
                                if (dateWidget.EndDate != null)
                                {
                                    DateTime endDate = dateWidget.EndDate.GetValueOrDefault();
                                    endDate = endDate.Date;
                                    dateWidget.EndDate = endDate.AddHours(23).AddMinutes(59).AddSeconds(59);
                                }
                                break;
                            }
                        }
                    case TordeMex.DatePeriod.Week:
                        {
                            if (input == InputDate.none)
                            {
                                // Today minus 7 days to the end of today: if today is day 20, the
                                // range is day 13 00:00 to day 20 23:59:59, which spans eight
                                // calendar days.
                                dateWidget.StartDate = toDay.AddDays(-7);
                                dateWidget.EndDate = toDay.AddHours(23).AddMinutes(59).AddSeconds(59);
                            }
                            else if (input == InputDate.start)
                            {
                                if (dateWidget.StartDate != null)
                                {
                                    DateTime startDate = dateWidget.StartDate.GetValueOrDefault();
                                    startDate = startDate.Date;
                                    // A start on day 13 gives an end of day 19 at 23:59:59, seven
                                    // calendar days inclusive.
                                    dateWidget.EndDate = startDate.AddDays(6).AddHours(23).AddMinutes(59).AddSeconds(59);
                                }
                            }
                            else
                            {
                                if (dateWidget.EndDate != null)
                                {
                                    DateTime endDate = dateWidget.EndDate.GetValueOrDefault();
                                    endDate = endDate.Date;
                                    // An end on day 19 gives a start of day 13 at 00:00.
                                    dateWidget.StartDate = endDate.AddDays(-6);
                                    dateWidget.EndDate = endDate.AddHours(23).AddMinutes(59).AddSeconds(59);
                                }
                            }
                            break;
                        }
                }
            }
            finally
            {
                ResumeDateChanged();
            }
        }

        /// <summary>
        /// Each += must follow a matching -= from SuspendDateChanged; calling this on its own would
        /// attach the handlers a second time.
        /// </summary>
        private void ResumeDateChanged()
        {
            dateWidget.StartDateControl.ValueChanged += StartDateControl_ValueChanged;
            dateWidget.EndDateControl.ValueChanged += EndDateControl_ValueChanged;
        }

        private void SuspendDateChanged()
        {
            dateWidget.StartDateControl.ValueChanged -= StartDateControl_ValueChanged;
            dateWidget.EndDateControl.ValueChanged -= EndDateControl_ValueChanged;
        }

        private void dateWidget_Disposed(object sender, EventArgs e)
        {
            RemoveEventHandlers();
        }

        /// <summary>
        /// Tooltips from an earlier check are cleared first; a hidden or disabled widget always
        /// passes, and otherwise the first failing rule shows one tooltip 40 pixels above its
        /// control and returns false.
        /// </summary>
        internal bool IsValid()
        {
            dateWidget.toolTip1.RemoveAll();

            if (dateWidget.Visible && dateWidget.Enabled)
            {
                // A date type together with no period fails.
                if (dateWidget.DateTypeCombo.DateTypeFilter != null)
                {
                    if (dateWidget.PeriodCombo.PeriodId == null)
                    {
                        dateWidget.toolTip1.Show(
                            "Please select period.",
                            dateWidget.PeriodCombo, 0, -40, TooltipDelay);
                        return false;
                    }
                }

                // The opposite pairing, a period with no date type, also fails.
                if (dateWidget.DateTypeCombo.DateTypeFilter == null)
                {
                    if (dateWidget.PeriodCombo.PeriodId != null)
                    {
                        dateWidget.toolTip1.Show(
                            "Please select date type.",
                            dateWidget.DateTypeCombo, 0, -40, TooltipDelay);
                        return false;
                    }
                }

                // Each picker that is both visible and enabled must hold a date, so single-date
                // periods, whose end picker is hidden, need only a start date.
                if (dateWidget.PeriodCombo.PeriodId != null)
                {
                    if (dateWidget.StartDateControl.Visible && dateWidget.StartDateControl.Enabled)
                    {
                        if (dateWidget.StartDate == null)
                        {
                            dateWidget.toolTip1.Show(
                                "Please select from date",
                                dateWidget.StartDateControl, 0, -40, TooltipDelay);
                            return false;
                        }
                    }

                    if (dateWidget.EndDateControl.Visible && dateWidget.EndDateControl.Enabled)
                    {
                        if (dateWidget.EndDate == null)
                        {
                            dateWidget.toolTip1.Show(
                                "Please select to date",
                                dateWidget.EndDateControl, 0, -40, TooltipDelay);
                            return false;
                        }
                    }
                }

                // Any date entered needs both a period and a date type; the period is checked
                // first, so a date with neither reports only the missing period.
                if (dateWidget.StartDate != null || dateWidget.EndDate != null)
                {
                    if (dateWidget.PeriodCombo.PeriodId == null)
                    {
                        if (dateWidget.PeriodCombo.PeriodId == null)
                        {
                            dateWidget.toolTip1.Show(
                                "Please select period.",
                                dateWidget.PeriodCombo, 0, -40, TooltipDelay);
                            return false;
                        }
                    }

                    if (dateWidget.DateTypeCombo.DateTypeFilter == null)
                    {
                        dateWidget.toolTip1.Show(
                            "Please select date type.",
                            dateWidget.DateTypeCombo, 0, -40, TooltipDelay);
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Says which picker triggered SetDateRangeDefaultValue: none when a period was just
        /// chosen, start or end when that date was edited.
        /// </summary>
        internal enum InputDate
        {
            none,
            start,
            end
        }
    }
}
