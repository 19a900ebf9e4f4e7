/*
 * Splits a phone number into area code, number and extension boxes laid out left to right, and
 * exposes each as a separate string; nothing here joins or checks them.
 */
using System.Windows.Forms;
using Qualetec.Windows.Controls.Editor;

namespace Qualetec.Windows.Desktop.Controls.Addres
{
    /// <summary>
    /// A phone number in three boxes: area code, number and extension.
    /// </summary>
    public class PhoneTextBox : UserControl
    {
        private readonly QualetecTextBox _areaCode = new QualetecTextBox { Dock = DockStyle.Left, Width = 40, MaxLength = 5 };
        private readonly QualetecTextBox _number = new QualetecTextBox { Dock = DockStyle.Fill, MaxLength = 20 };
        private readonly QualetecTextBox _extension = new QualetecTextBox { Dock = DockStyle.Right, Width = 40, MaxLength = 5 };

        public PhoneTextBox()
        {
            // The Fill-docked number box is added first, at the front of the z-order, so it is
            // docked last and takes the width left between the two 40-pixel side boxes.
            Controls.AddRange(new Control[] { _number, _extension, _areaCode });
            // Sized to one text box, so the control stays a single line tall.
            Height = _number.Height;
        }

        public string AreaCode
        {
            get { return _areaCode.Text; }
            set { _areaCode.Text = value; }
        }

        public string PhoneNumber
        {
            get { return _number.Text; }
            set { _number.Text = value; }
        }

        public string Extension
        {
            get { return _extension.Text; }
            set { _extension.Text = value; }
        }
    }
}
