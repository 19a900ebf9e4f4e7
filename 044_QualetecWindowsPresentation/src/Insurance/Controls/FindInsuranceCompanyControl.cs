/*
 * The insurance company search criteria; Search is raised by its button.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Insurance;

namespace Qualetec.Windows.Presentation.Insurance.Controls
{
    /// <summary>
    /// Search criteria are read and written straight through to the two text boxes and the check
    /// box, with no trimming or checking here.
    /// </summary>
    public class FindInsuranceCompanyControl : FieldControl, IFindInsuranceCompanyControl
    {
        private readonly TextBox _code, _name;
        private readonly CheckBox _discontinued;

        public FindInsuranceCompanyControl()
        {
            _code = TextField("Code");
            _name = TextField("Name");
            _discontinued = Check("Include discontinued");
            var search = Field("", new Button { Text = "&Search" });
            // Search is raised only when it has a subscriber, with this control as sender and the
            // click's own event args passed on.
            search.Click += (s, e) => { if (Search != null) Search(this, e); };
            Height = 120;
        }

        public event EventHandler Search;
        public event EventHandler Clear;

        /// <summary>
        /// The code text is handed over exactly as typed, so an empty box reads as an empty string
        /// rather than null.
        /// </summary>
        public string CompanyCode { get { return _code.Text; } set { _code.Text = value; } }
        public string InsuranceCompanyName { get { return _name.Text; } set { _name.Text = value; } }
        /// <summary>
        /// IncludeDiscontinued mirrors the check box's Checked state in both directions.
        /// </summary>
        public bool IncludeDiscontinued { get { return _discontinued.Checked; } set { _discontinued.Checked = value; } }
    }
}
