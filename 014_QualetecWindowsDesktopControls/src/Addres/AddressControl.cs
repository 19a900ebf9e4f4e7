/*
 * Stacks five address fields top to bottom and exposes each one as a property that reads or writes
 * the inner control's text. The country list stays empty until Setup is called, which hands the
 * call on to the CountryCombo.
 */
using System.Windows.Forms;
using Qualetec.Windows.Controls.Editor;
using Qualetec.Windows.Desktop.Controls.Country;

namespace Qualetec.Windows.Desktop.Controls.Addres
{
    /// <summary>
    /// Street, suburb, city, postcode and country, one under the other. Setup fills the countries.
    /// </summary>
    public class AddressControl : UserControl
    {
        private readonly InputTextBox _street = new InputTextBox { Caption = "Street", Dock = DockStyle.Top };
        private readonly InputTextBox _suburb = new InputTextBox { Caption = "Suburb", Dock = DockStyle.Top };
        private readonly InputTextBox _city = new InputTextBox { Caption = "City", Dock = DockStyle.Top };
        private readonly InputTextBox _postcode = new InputTextBox { Caption = "Postcode", Dock = DockStyle.Top };
        /// <summary>
        /// DropDownList style allows only countries from the list, never typed text.
        /// </summary>
        private readonly CountryCombo _country = new CountryCombo { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };

        public AddressControl()
        {
            // Docked last-added first, so the street sits on top.
            Controls.AddRange(new Control[] { _country, _postcode, _city, _suburb, _street });
        }

        public string Street
        {
            get { return _street.Text; }
            set { _street.Text = value; }
        }

        public string Suburb
        {
            get { return _suburb.Text; }
            set { _suburb.Text = value; }
        }

        public string City
        {
            get { return _city.Text; }
            set { _city.Text = value; }
        }

        public string Postcode
        {
            get { return _postcode.Text; }
            set { _postcode.Text = value; }
        }

        /// <summary>
        /// The GeoId of the country; 0 when none is chosen.
        /// </summary>
        public int CountryId
        {
            // SelectedValue is read as int?, so no selection, or a value that is not an int, gives
            // 0.
            get { return _country.SelectedValue as int? ?? 0; }
            set { _country.SelectedValue = value; }
        }

        /// <summary>
        /// Call once the control is placed; until then CountryId has nothing to select from.
        /// </summary>
        public void Setup()
        {
            _country.Setup();
        }
    }
}
