/*
 * The company logo, with buttons that ask the presenter to browse for or remove it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Company;

namespace Qualetec.Windows.Presentation.Company.Controls
{
    /// <summary>
    /// Holds the logo bytes and shows them as a picture. Its Browse and Remove buttons do not pick
    /// or clear a file themselves. They only raise BrowsePicture or RemovePicture, with this
    /// control as the sender.
    /// </summary>
    public class CompanyLogoControl : FieldControl, ICompanyLogoControl
    {
        private readonly PictureBox _picture;
        /// <summary>
        /// Keeps the bytes exactly as they were assigned, so the Logo getter returns them unchanged
        /// (an empty array included) instead of re-encoding the displayed image.
        /// </summary>
        private byte[] _logo;

        public CompanyLogoControl()
        {
            _picture = Field("Logo", new PictureBox { Height = 160, SizeMode = PictureBoxSizeMode.Zoom });
            var browse = Field("", new Button { Text = "&Browse..." });
            // A click with no handler attached does nothing, because the event is checked for null
            // before it is raised.
            browse.Click += (s, e) => { if (BrowsePicture != null) BrowsePicture(this, e); };
            var remove = Field("", new Button { Text = "&Remove" });
            remove.Click += (s, e) => { if (RemovePicture != null) RemovePicture(this, e); };
        }

        public event EventHandler RemovePicture;
        public event EventHandler BrowsePicture;

        public byte[] Logo
        {
            get { return _logo; }
            set
            {
                _logo = value;
                // Null or zero-length bytes clear the picture; any other bytes are decoded through
                // a memory stream. If the data is not a readable image, Image.FromStream throws.
                // By then _logo already holds the new bytes and OnChanged is not reached.
                _picture.Image = value == null || value.Length == 0 ? null : Image.FromStream(new MemoryStream(value));
                // Reached on every successful assignment, including null and a repeat of the
                // current value.
                OnChanged();
            }
        }
    }
}
