/*
 * Copies phone and address values between the editor controls and the Phone and Address objects in
 * both directions. Each Get method builds a new object from the control's current fields on every
 * call. Each Set method first blanks the control and only then copies from the value. A null value
 * therefore leaves the control empty rather than showing the previous data.
 */
using Qualetec.Windows.Desktop.Controls.Addres;
using Qualetec.Windows.Controls.Editor;
using Qualetec.ComplextType;
namespace Qualetec.Windows.Desktop.Controls
{
    public class ControlHelper
    {
        public static Phone GetPhone(PhoneTextBox txtPhone)
        {
            return new Phone
            {
                AreaCode = txtPhone.AreaCode,
                Number = txtPhone.PhoneNumber,
                Extension = txtPhone.Extension
            };
        }
        public static void SetPhone(PhoneTextBox txtPhone, Phone value)
        {
            // The control is cleared first so that a null value leaves empty fields instead of the
            // previous phone.
            txtPhone.AreaCode = "";
            txtPhone.PhoneNumber = "";
            txtPhone.Extension = "";
            if (value != null)
            {
                txtPhone.AreaCode = value.AreaCode;
                txtPhone.PhoneNumber = value.Number;
                txtPhone.Extension = value.Extension;
            }
        }

        // Address
        public static Address GetAddress(AddressControl ctlAddress)
        {
            return new Address
            {
                Street = ctlAddress.Street,
                City = ctlAddress.City,
                Suburb = ctlAddress.Suburb,
                Postcode = ctlAddress.Postcode,
                CountryId = ctlAddress.CountryId
            };
        }

        /// <summary>
        /// Mirrors SetPhone: every field is reset and CountryId is set to 0, then the fields are
        /// filled only when value is not null.
        /// </summary>
        public static void SetAddress(AddressControl ctlAddress, Address value)
        {
            ctlAddress.Street = "";
            ctlAddress.City = "";
            ctlAddress.Suburb = "";
            ctlAddress.Postcode = "";
            ctlAddress.CountryId = 0;
            if (value != null)
            {
                ctlAddress.Street = value.Street;
                ctlAddress.City = value.City;
                ctlAddress.Suburb = value.Suburb;
                ctlAddress.Postcode = value.Postcode;
                ctlAddress.CountryId = value.CountryId;
            }
        }
    }
}
