/*
 * Gives desktop windows a shared base that paints its own frame and title band in the desktop
 * colourization colour, drawing straight onto the window device context. Frame messages go through
 * small handlers that get the window rectangle and a window DC, then hand a Graphics to the
 * overridable OnNonClientAreaPaint and release the DC afterwards. The caption text is read and
 * written through the synchronization context captured when the form is built, so calls from
 * worker threads run on the thread that created the form. F1 raises ShowHelpFile before ordinary
 * command-key handling.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices ;
using System.Threading;
using System.Windows.Forms;
using Qualetec.Windows.Controls;
using Timer = System.Threading.Timer;

namespace Qualetec.Windows.Forms
{
	[ComVisible(true)]
	public class QualetecForm : Form
	{
		#region Fields

		int originalExStyle = -1;
		bool enableFormLevelDoubleBuffering = true;
		bool _nonClientAreaDoubleBuffering = true;
		bool _enableNonClientAreaPaint = true;

        bool _enabled;
        bool resizing;
        bool _maximised;

        /// <summary>
        /// Field initializers run before the Form base constructor, so this holds whatever context
        /// is current on the constructing thread at that moment; when it is null, Text reads and
        /// writes base.Text directly.
        /// </summary>
        SynchronizationContext _frmSynchronizationContext = SynchronizationContext.Current;

        bool _formIsActive;
        
        const int WM_NCPAINT = 0x0085;

        const int WM_NCACTIVATE = 0x0086;

        const int ACTIVATEAPP = 0x001C;
        const int MDIACTIVATE = 0x0222;

        const int WM_NCCALCSIZE = 0x0083;

        const int WM_SETTEXT = 0x000C;

        const int WM_SYSCOMMAND = 0x0112;

        public event EventHandler ShowHelpFile;

		#endregion

		#region .ctor

		public QualetecForm()
		{
			InitializeComponent();
		}

		#endregion

		#region Properties

        public override string Text
        {
            get
            {
                var text = string.Empty;

                if (_frmSynchronizationContext != null)
                {
                    // Send blocks until the delegate has run on the captured context, so the local
                    // is filled before it is returned.
                    _frmSynchronizationContext.Send(c => text = base.Text, null);
                    return text;
                }

                
                return base.Text;
                
            }
            set
            {
                // The value travels as the callback state and is cast back with "as string".
                if (_frmSynchronizationContext != null)
                    _frmSynchronizationContext.Send(text => base.Text = text as string, value);
                else
                    base.Text = value;
            }
        }

        public bool IsMaximized
        {
            get { return _maximised; }
            set { _maximised = value; }
        }

        [DefaultValue(false)]
		public virtual bool NonClientAreaDoubleBuffering
		{
			get { return _nonClientAreaDoubleBuffering; }
			set { _nonClientAreaDoubleBuffering = value; }
		}

        [DefaultValue(true)]
        public bool EnableNonClientAreaPaint
        {
            get { return _enableNonClientAreaPaint; }
            set
            {
                _enableNonClientAreaPaint = value;
                // The change shows at once because InvalidateWindow forces a frame recalculation
                // and redraw; it does nothing before the handle exists.
                InvalidateWindow();
            }
        }

        #endregion

        #region Public methods

        public virtual void Update(bool enabled)
		{
			_enabled = enabled;
		}

		/// <summary>
		/// PrepareView and FinalizeView are a pair that add and remove handlers; both helpers are
		/// empty here.
		/// </summary>
		public virtual void PrepareView()
		{
			AddEventHandlers();
		}

		public virtual void FinalizeView()
		{
			RemoveEventHandlers();
		}

		#endregion

		#region Protected methods

		protected virtual void OnNonClientAreaPaint(NonClientPaintEventArgs e)
		{
            // Get the graphics object.
            Graphics g = e.Graphics;
            
            int ret = 0, col = 0;
            // The first value is taken as a full ARGB colour, alpha included, and used for every
            // frame strip.
            WinApi.DwmGetColorizationColor(ref ret, ref col);

            Color c = Color.FromArgb(ret);

            using (SolidBrush b = new SolidBrush(c))
            {
                // Border and title sizes come from the gap between window and client size: Width
                // 300 and ClientSize.Width 284 give border 8, and Height 300 with
                // ClientSize.Height 262 gives titleHeight 300 - 262 - 16 = 22, so the top band is
                // 30 pixels tall.
                int border = (Width - ClientSize.Width)/2;
                int titleHeight = Height - ClientSize.Height - 2*border;

                g.FillRectangle(b,
                              new Rectangle(0,
                                            0, Width, titleHeight + border));

                g.FillRectangle(b, new Rectangle(0, titleHeight + border, border, Height));
                g.FillRectangle(b, new Rectangle(border, Height - border, Width - (border * 2), border));
                g.FillRectangle(b, new Rectangle(Width - border, titleHeight + border, border, Height));
            }
		}

        /// <summary>
        /// A negative factor scales each channel toward 0 (-0.25 turns R 200 into 150), and a
        /// positive one moves it toward 255 (0.5 turns R 100 into 177, after truncation). Alpha is
        /// kept. Keep the factor within -1..1, or channels leave 0..255 and Color.FromArgb throws.
        /// </summary>
        public static Color ChangeColorBrightness(Color color, float correctionFactor)
        {
            float red = (float)color.R;
            float green = (float)color.G;
            float blue = (float)color.B;

            if (correctionFactor < 0)
            {
                correctionFactor = 1 + correctionFactor;
                red *= correctionFactor;
                green *= correctionFactor;
                blue *= correctionFactor;
            }
            else
            {
                red = (255 - red) * correctionFactor + red;
                green = (255 - green) * correctionFactor + green;
                blue = (255 - blue) * correctionFactor + blue;
            }

            return Color.FromArgb(color.A, (int)red, (int)green, (int)blue);
        }

		#endregion

		#region Private methods

		void WmNCCalcSize(ref Message m)
		{
			// When wParam is FALSE, lParam points to one RECT. When it is TRUE, it points to
			// NCCALCSIZE_PARAMS, and only the proposed rectangle is adjusted. Either rectangle
			// goes through the overridable hook and is written back into the unmanaged memory.
			if (m.WParam == WinApi.FALSE)
			{
				var clip = (WinApi.RECT)m.GetLParam(typeof(WinApi.RECT));

				var bounds = clip.ToRectangle();

				OnNonClientAreaCalcSize(ref bounds, true);

				clip = WinApi.RECT.FromRectangle(bounds);

				Marshal.StructureToPtr(clip, m.LParam, false);

			}
			else if (m.WParam == WinApi.TRUE)
			{
				var calc = (WinApi.NCCALCSIZE_PARAMS)m.GetLParam(typeof(WinApi.NCCALCSIZE_PARAMS));
				Rectangle bounds = calc.rectProposed.ToRectangle();

				OnNonClientAreaCalcSize(ref bounds, true);

				calc.rectProposed = WinApi.RECT.FromRectangle(bounds);

				Marshal.StructureToPtr(calc, m.LParam, false);
			}

			m.Result = IntPtr.Zero;
		}

        void NCActivate(ref Message m)
        {
            // A minimized window keeps default activation drawing. Otherwise the whole frame is
            // repainted, and returning 1 lets the activation change go ahead.
            if (WindowState == FormWindowState.Minimized)
            {
                DefWndProc(ref m);
                return;
            }

            PaintNonClientArea(m.HWnd, (IntPtr)1);
            m.Result = (IntPtr)1;
        }

		void WmSetText(ref Message msg)
		{
			// The default handler stores the text first, and then the custom frame is painted over
			// whatever it drew.
			DefWndProc(ref msg);
			PaintNonClientArea(msg.HWnd, (IntPtr)1);
		}

		protected virtual void OnSystemCommand(Int32 sc) { }
        protected virtual void UpdateWindowState() { }

        void WmSysCommand(ref Message m)
		{
            // The hook sees the command before default processing acts on it.
            OnSystemCommand(m.WParam.ToInt32());
            DefWndProc(ref m);
		}

        void WmWindowPosChanged(ref Message m)
        {
            // Base processing runs first, so UpdateWindowState sees the new position and state.
            base.WndProc(ref m);
            UpdateWindowState();
        }

		/// <summary>
		/// A region handle of 1 means the whole frame; any other handle becomes the clip region.
		/// The DC is taken from this.Handle and is released in the finally block even if painting
		/// throws, after the Graphics has been disposed.
		/// </summary>
		void PaintNonClientArea(IntPtr hWnd, IntPtr hRgn)
		{
		    WinApi.RECT rect = new WinApi.RECT();
			if (!WinApi.GetWindowRect(hWnd, ref rect)) return;

			Rectangle bounds = new Rectangle(0, 0,
				rect.Right - rect.Left, rect.Bottom - rect.Top);

			if (bounds.Width == 0 || bounds.Height == 0) return;

			Region clip = null;

			if (hRgn != (IntPtr)1)
				clip = Region.FromHrgn(hRgn);

			IntPtr hdc = WinApi.GetWindowDC(this.Handle);

			if (hdc == IntPtr.Zero)
			{
				if (clip != null) clip.Dispose();
				return;
			}

			try
			{
				using (Graphics g = Graphics.FromHdc(hdc))
				{
					OnNonClientAreaPaint(new NonClientPaintEventArgs(g, bounds, clip));
				}
			}
			finally
			{
				WinApi.ReleaseDC(this.Handle, hdc);
				if (clip != null) clip.Dispose();
			}
		}

		protected void InvalidateWindow()
		{
			if (this.IsDisposed ||
				this.IsHandleCreated == false)
				return;

			// SWP_FRAMECHANGED makes Windows recalculate the frame without moving or resizing, and
			// RedrawWindow then repaints the frame at once.
			WinApi.SetWindowPos(this.Handle, IntPtr.Zero, 0, 0, 0, 0,
				WinApi.SWP_NOSIZE | WinApi.SWP_NOMOVE | WinApi.SWP_NOOWNERZORDER | WinApi.SWP_NOZORDER |
				WinApi.SWP_NOACTIVATE | WinApi.SWP_FRAMECHANGED);

			WinApi.RedrawWindow(this.Handle, IntPtr.Zero, IntPtr.Zero,
				WinApi.RDW_FRAME | WinApi.RDW_INVALIDATE | WinApi.RDW_UPDATENOW);
		}

		void NCPaint(ref Message msg)
		{
			// wParam carries the update region that PaintNonClientArea turns into the clip.
			PaintNonClientArea(msg.HWnd, msg.WParam);
			msg.Result = (IntPtr)WinApi.TRUE;
		}

		private Rectangle GetTitleBarBound()
		{
			var bounds = new Rectangle();
			// X starts at the border width, or just past the icon when one is shown; the width
			// subtracts only one caption-button width.
			int border = (Width - ClientSize.Width) / 2;

			bounds.X = border;
			if (ShowIcon && Icon != null)
				bounds.X = 1 + Icon.Width;

			bounds.Y = 1;
			bounds.Height = SystemInformation.CaptionHeight;
			bounds.Width = Width - SystemInformation.CaptionButtonSize.Width;

			return bounds;

		}

		private void DrawText(Graphics g, Point point)
		{
			// Point.IsEmpty is true at (0,0), so a caption at the origin is skipped; reading Text
			// here goes through the synchronization context.
			if (string.IsNullOrEmpty(Text) || point.IsEmpty)
				return;

			TextFormatFlags textFlags = TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter |
			                            TextFormatFlags.PreserveGraphicsClipping;

			TextRenderer.DrawText(g, Text,
				Font, point, SystemColors.ActiveCaption, textFlags);
		}
        
        protected virtual void OnNonClientAreaCalcSize(ref Rectangle bounds, bool update)
        {

        }

        #region Events

        protected override void OnResizeBegin(EventArgs e)
        {
            // The resize flag and anti-flicker state are set before base.OnResizeBegin raises
            // ResizeBegin, and they are cleared the same way on OnResizeEnd.
            resizing = true;
            TogleAntiFlicker(true);
            base.OnResizeBegin(e);
        }

        protected override void OnResizeEnd(EventArgs e)
        {
            resizing = false;
            TogleAntiFlicker(false);
            base.OnResizeEnd(e);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // keyData includes modifiers, so only an unmodified F1 is consumed here; Shift+F1
            // falls through to base handling.
            switch (keyData)
            {
                    #region F1
                case Keys.F1:
                    {
                        OnShowHelpFile();
                        return true;
                    }
                    #endregion
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void TogleAntiFlicker(bool enabled)
        {
            enableFormLevelDoubleBuffering = enabled;

            if (MaximizeBox)
                MaximizeBox = true;
        }

        void OnMaximized()
        {
            TogleAntiFlicker(true);
        }

        protected void SynchronizeContext(SendOrPostCallback d, object state, ExecutionType executionType = ExecutionType.Synchronously)
        {
            // Synchronously uses Send, which blocks the caller until the callback has run;
            // otherwise Post queues it and returns at once.
            if (_frmSynchronizationContext == null)
                d(state);
            else if(executionType == ExecutionType.Synchronously)
                _frmSynchronizationContext.Send(d, state);
            else
                _frmSynchronizationContext.Post(d, state);
        }

        
		#endregion

		private void AddEventHandlers()
		{
		}

		private void RemoveEventHandlers()
		{
		}

		private void QualetecForm_KeyDown(object sender, KeyEventArgs e)
		{
			// Only KeyCode is compared, so F1 with any modifier raises the help event here.
			switch (e.KeyCode)
			{
					#region F1
				case Keys.F1:
					{
						OnShowHelpFile();
						return;
					}
					#endregion
			}
		}

		private void OnShowHelpFile()
		{
			// The help event is raised with this form as sender and does nothing when no handler
			// is attached.
			if (ShowHelpFile != null)
				ShowHelpFile(this, EventArgs.Empty);
		}

		#endregion

		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			// Only the designer container is disposed here; the base then releases the window
			// itself.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);

		}


		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.SuspendLayout();
            // 
            // QualetecForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 264);
            this.Name = "QualetecForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "QualetecForm";
            this.ResumeLayout(false);

		}
		#endregion
	}
}
