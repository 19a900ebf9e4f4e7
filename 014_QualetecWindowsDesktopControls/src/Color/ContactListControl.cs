/*
 * Hosts a contact grid and a small bottom-right picture box that acts as a resize grip. Setup must
 * be called after construction to wire the grip's mouse events. While the grip is held, mouse
 * moves resize the panel, and the FormHandler and Grid properties pass through to the inner grid.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Qualetec.Windows.Controls;
using Qualetec.Windows.Plugins.ControlProvider;
namespace Qualetec.Windows.Desktop.Controls.Color
{
    public class ContactListControl : UserControl
    {
        /// <summary>
        /// Set on grip MouseDown and cleared on MouseUp; MouseMove only resizes while it is true.
        /// </summary>
        private bool mouseClicked;
        private IContainer components;
        private ContactGrid contactGrid1;
        private PictureBox btnResize;
        public ContactListControl()
        {
            InitializeComponent();
        }
        public IFormHandler FormHandler
        {
            set { contactGrid1.FormHandler = value; }
        }
        public ContactGrid Grid
        {
            get { return contactGrid1; }
        }
        /// <summary>
        /// Until this runs, the grip ignores the mouse.
        /// </summary>
        public void Setup()
        {
            AddEventHandlers();
        }
        void AddEventHandlers()
        {
            btnResize.MouseDown += btnResize_MouseDown;
            btnResize.MouseUp += btnResize_MouseUp;
            btnResize.MouseMove += btnResize_MouseMove;
        }
        void RemoveEventHandlers()
        {
            btnResize.MouseDown -= btnResize_MouseDown;
            btnResize.MouseUp -= btnResize_MouseUp;
            btnResize.MouseMove -= btnResize_MouseMove;
        }
        private void btnResize_MouseMove(object sender, MouseEventArgs e)
        {
            if (mouseClicked)
            {
                ResizeRedraw = true;
                // The event position is relative to the grip, so adding the grip's offset gives a
                // size in panel coordinates. For example, Top 280 plus e.Y 10 sets Height to 290.
                // The grip is anchored bottom-right, so it moves with the new edge.
                Height = btnResize.Top + e.Y;
                Width = btnResize.Left + e.X;
                Invalidate();
                Parent.Update();
            }
        }
        private void btnResize_MouseUp(object sender, MouseEventArgs e)
        {
            mouseClicked = false;
        }
        private void btnResize_MouseDown(object sender, MouseEventArgs e)
        {
            mouseClicked = true;
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ContactListControl));
            btnResize = new PictureBox();
            contactGrid1 = new ContactGrid();
            ((ISupportInitialize)btnResize).BeginInit();
            SuspendLayout();
            btnResize.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnResize.BackgroundImage = (Image)resources.GetObject("btnResize.BackgroundImage");
            btnResize.BackgroundImageLayout = ImageLayout.Stretch;
            btnResize.Cursor = Cursors.SizeNWSE;
            btnResize.Location = new Point(422, 280);
            btnResize.Name = "btnResize";
            btnResize.Size = new Size(17, 18);
            btnResize.SizeMode = PictureBoxSizeMode.CenterImage;
            btnResize.TabIndex = 2;
            btnResize.TabStop = false;
            contactGrid1.AllowView = false;
            contactGrid1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            contactGrid1.DisplayCloseButton = false;
            contactGrid1.DisplaySelectButton = true;
            contactGrid1.DisplayViewButton = false;
            contactGrid1.FormHandler = null;
            contactGrid1.Location = new Point(0, 0);
            contactGrid1.Name = "contactGrid1";
            contactGrid1.Size = new Size(439, 274);
            contactGrid1.TabIndex = 0;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            BorderStyle = BorderStyle.FixedSingle;
            Controls.Add(btnResize);
            Controls.Add(contactGrid1);
            Name = "ContactListControl";
            Size = new Size(442, 296);
            ((ISupportInitialize)btnResize).EndInit();
            ResumeLayout(false);
        }
    }
}
