/*
 * Shows one tooltip text on a single control, and only while DisplayToolTip is true. The setters
 * of Control, DisplayToolTip and ToolTipText each call Apply, so these three can be set in any
 * order.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Qualetec.Windows.Controls
{
    /// <summary>
    /// A tooltip bound to one control, shown only while DisplayToolTip is on.
    /// </summary>
    public class QualetecToolTip : ToolTip
    {
        private Control _control;
        private bool _displayToolTip;
        private string _toolTipText;

        public QualetecToolTip(IContainer container)
            : base(container)
        {
        }

        public Control Control
        {
            get { return _control; }
            set
            {
                // The old control's tooltip is cleared before the switch, so it stops showing text
                // it no longer owns.
                if (_control != null)
                    SetToolTip(_control, null);
                _control = value;
                Apply();
            }
        }

        public bool DisplayToolTip
        {
            get { return _displayToolTip; }
            set
            {
                _displayToolTip = value;
                Apply();
            }
        }

        /// <summary>
        /// Title is a pass-through to the base ToolTipTitle, so it applies to every control this
        /// tooltip serves.
        /// </summary>
        public string Title
        {
            get { return ToolTipTitle; }
            set { ToolTipTitle = value; }
        }

        public string ToolTipText
        {
            get { return _toolTipText; }
            set
            {
                _toolTipText = value;
                Apply();
            }
        }

        private void Apply()
        {
            // With DisplayToolTip off, null is passed, which removes the text instead of keeping a
            // stale one.
            if (_control != null)
                SetToolTip(_control, _displayToolTip ? _toolTipText : null);
        }
    }
}
