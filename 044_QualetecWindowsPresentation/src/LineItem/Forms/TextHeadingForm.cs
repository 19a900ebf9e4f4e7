/*
 * Add/edit a text heading line.
 */
using System.Windows.Forms;
using Qualetec.Windows.Common.Attributes;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.LineItem;

namespace Qualetec.Windows.Presentation.LineItem.Forms
{
    [AutoFormSettings(Title = "Text Heading", FormBuilder = typeof(LineItemFormBuilder))]
    public class TextHeadingForm : ModeForm, ITextHeadingView
    {
        /// <summary>
        /// Multiline, so a heading can span several lines.
        /// </summary>
        private readonly TextBox _heading = new TextBox { Multiline = true };

        public TextHeadingForm()
        {
            Part("Text heading", _heading);
            // Calls the inherited Update(true) on every text change, including when TextHeading is
            // set from code.
            _heading.TextChanged += (s, e) => Update(true);
            ClientSize = new System.Drawing.Size(460, 200);
        }

        /// <summary>
        /// Passes the text box contents straight through, with no trimming.
        /// </summary>
        public string TextHeading { get { return _heading.Text; } set { _heading.Text = value; } }
    }
}
