/*
 * The plain search screen: the criteria control at the top, an action bar, and the result grid
 * whose buttons are passed on as the view's OnButtonClick.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Controls.Button;
using Qualetec.Windows.Controls.Grid;
using Qualetec.Windows.Forms;

namespace Qualetec.Windows.Presentation.Common
{
    public class SearchForm : QualetecSearchForm
    {
        private readonly FlowLayoutPanel _actions = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
        /// <summary>
        /// Kept only when the criteria control is a DateSearchControl, so PrepareView can load its
        /// customer and supplier lists.
        /// </summary>
        private DateSearchControl _criteria;

        public SearchForm()
        {
            Name = GetType().Name;
            ClientSize = new System.Drawing.Size(760, 520);
        }

        /// <summary>
        /// Raised only through RaiseButtonClick, for grid buttons or by derived forms.
        /// </summary>
        public override event ButtonClickEventHandler OnButtonClick;

        /// <summary>
        /// Call it once from the derived constructor. The grid is added first and the action bar
        /// and criteria after it. WinForms docks the last-added controls first, so the criteria sit
        /// on top, the bar below them, and the grid fills what is left.
        /// </summary>
        protected void Arrange(Control criteria, QualetecGrid grid)
        {
            if (grid != null)
            {
                grid.Dock = DockStyle.Fill;
                Controls.Add(grid);
                // The grid's sender and arguments are dropped; the form raises the event with
                // itself and EventArgs.Empty.
                grid.ButtonClick += (s, t, e) => RaiseButtonClick(t);
            }
            Controls.Add(_actions);
            _criteria = criteria as DateSearchControl;
            if (criteria != null)
            {
                criteria.Dock = DockStyle.Top;
                // Criteria taller than 270 pixels are cut to 270; shorter ones keep their height.
                criteria.Height = Math.Min(criteria.Height, 270);
                Controls.Add(criteria);
            }
        }

        public override void PrepareView()
        {
            // The lists are loaded before the base class prepares the view.
            if (_criteria != null) _criteria.Setup();
            base.PrepareView();
        }

        protected void RaiseButtonClick(ButtonType type)
        {
            if (OnButtonClick != null) OnButtonClick(this, type, EventArgs.Empty);
        }

        protected Button Action(string text, Func<EventHandler> handler)
        {
            var button = new Button { Text = text, AutoSize = true };
            // handler() is evaluated on each click, so a lambda such as () => Search returns the
            // event's current subscribers. A null result does nothing.
            button.Click += (s, e) => { var h = handler(); if (h != null) h(this, EventArgs.Empty); };
            _actions.Controls.Add(button);
            return button;
        }
    }
}
