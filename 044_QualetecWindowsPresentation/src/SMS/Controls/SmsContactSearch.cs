/*
 * The text the SMS contact list is filtered on.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.SMS;

namespace Qualetec.Windows.Presentation.SMS.Controls
{
    /// <summary>
    /// Filter box for the SMS contact list. Each text change raises Searching, so the list can be
    /// filtered as the user types.
    /// </summary>
    public class SmsContactSearch : FieldControl, ISmsContactSearch
    {
        private readonly TextBox _value;

        public SmsContactSearch()
        {
            _value = TextField("Search");
            _value.TextChanged += (s, e) => { if (Searching != null) Searching(this, e); };
            Height = 40;
        }

        public event EventHandler Searching;

        public string SearchValue { get { return _value.Text; } set { _value.Text = value; } }
    }
}
