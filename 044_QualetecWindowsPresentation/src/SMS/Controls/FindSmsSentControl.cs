/*
 * The sent-message search criteria: a date range; Search is raised by its button.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.SMS;

namespace Qualetec.Windows.Presentation.SMS.Controls
{
    public class FindSmsSentControl : FieldControl, IFindSmsSentControl
    {
        private readonly DateTimePicker _start, _end;

        public FindSmsSentControl()
        {
            _start = Date("From");
            _end = Date("To");
            var search = Field("", new Button { Text = "&Search" });
            search.Click += (s, e) => { if (Search != null) Search(this, e); };
            Height = 100;
        }

        public event EventHandler Search;
        public event EventHandler Clear;

        public int? DateTypeFilter { get; set; }
        public DateTime? StartDate { get { return GetDate(_start); } set { SetDate(_start, value); } }
        public DateTime? EndDate { get { return _end.Checked ? _end.Value.Date.AddDays(1).AddTicks(-1) : (DateTime?)null; } set { SetDate(_end, value); } }
        public int? Period { get; set; }
    }
}
