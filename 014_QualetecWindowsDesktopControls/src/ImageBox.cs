/*
 * Extends PictureBox with an ImageChanged event, a flag that says whether the shown image is still
 * the initial one, and a file filter. Setup attaches the controller that lets the user pick an
 * image by clicking.
 */
using Qualetec.Windows.Interfaces;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Qualetec.Windows.Desktop.Controls
{
    public class ImageBox : PictureBox
    {
        private ImageBoxController _controller;

        public event EventHandler ImageChanged;

        /// <summary>
        /// The controller is created at most once, however often Setup is called; until then,
        /// clicking the box does nothing.
        /// </summary>
        public void Setup()
        {
            if (_controller == null)
            {
                _controller = new ImageBoxController(this);
            }
        }

        public bool UsingInitialImage { get; set; }

        public new Image Image
        {
            get { return base.Image; }
            set 
            { 
                base.Image = value;
                // The event is raised before UsingInitialImage is cleared, so handlers still see
                // the flag's previous value.
                OnImageChanged();
                UsingInitialImage = false;
            }
        }

        protected virtual void OnImageChanged()
        {
            if (ImageChanged != null)
            {
                ImageChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// When this is empty or whitespace, the controller falls back to its own jpg/jpeg/png
        /// filter.
        /// </summary>
        public string ImageFilter { get; set; }

    }
}
