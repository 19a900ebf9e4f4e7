/*
 * Builds six QualetecButtons into a right-to-left flow panel and funnels each one's click into the
 * single ButtonClick event, so a host screen wires one handler and switches on ButtonType. The
 * constructor creates the buttons in reverse of their on-screen order. The Visible properties let
 * the host show only the commands a screen offers.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Qualetec.Windows.Controls.Button
{
    /// <summary>
    /// A row of the Select, Add, Edit, Delete, View and Close buttons, right-aligned; a click on
    /// any of them raises ButtonClick with that button's ButtonType.
    /// </summary>
    public class CompositeButton : UserControl
    {
        /// <summary>
        /// Fills the control and lays the buttons from the right edge leftward without wrapping, so
        /// they stay on one line however narrow the control gets.
        /// </summary>
        private readonly FlowLayoutPanel _panel;

        public event ButtonClickEventHandler ButtonClick;

        public CompositeButton()
        {
            _panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.RightToLeft, WrapContents = false, Margin = new Padding(0) };
            // Close is created first because in a RightToLeft panel the first control added sits
            // rightmost, so left to right the row reads Select, Add, Edit, Delete, View, Close.
            ButtonClose = CreateButton("Close", ButtonType.Close);
            ButtonView = CreateButton("View", ButtonType.View);
            ButtonDelete = CreateButton("Delete", ButtonType.Delete);
            ButtonEdit = CreateButton("Edit", ButtonType.Edit);
            ButtonAdd = CreateButton("Add", ButtonType.Add);
            ButtonSelect = CreateButton("Select", ButtonType.Select);
            Controls.Add(_panel);
        }

        /// <summary>
        /// Browsable(false) keeps the button objects out of the Properties window; the designer
        /// works through the Visible flags below instead.
        /// </summary>
        [Browsable(false)]
        public QualetecButton ButtonSelect { get; private set; }

        [Browsable(false)]
        public QualetecButton ButtonAdd { get; private set; }

        [Browsable(false)]
        public QualetecButton ButtonEdit { get; private set; }

        [Browsable(false)]
        public QualetecButton ButtonDelete { get; private set; }

        [Browsable(false)]
        public QualetecButton ButtonView { get; private set; }

        [Browsable(false)]
        public QualetecButton ButtonClose { get; private set; }

        /// <summary>
        /// A hidden button takes no room in the flow panel, so the visible ones close up against
        /// the right edge. Reading Visible gives false while this control or any parent is not
        /// shown, even after it was set to true.
        /// </summary>
        public bool ButtonSelectVisible
        {
            get { return ButtonSelect.Visible; }
            set { ButtonSelect.Visible = value; }
        }

        public bool ButtonAddVisible
        {
            get { return ButtonAdd.Visible; }
            set { ButtonAdd.Visible = value; }
        }

        public bool ButtonEditVisible
        {
            get { return ButtonEdit.Visible; }
            set { ButtonEdit.Visible = value; }
        }

        public bool ButtonDeleteVisible
        {
            get { return ButtonDelete.Visible; }
            set { ButtonDelete.Visible = value; }
        }

        public bool ButtonViewVisible
        {
            get { return ButtonView.Visible; }
            set { ButtonView.Visible = value; }
        }

        public bool ButtonCloseVisible
        {
            get { return ButtonClose.Visible; }
            set { ButtonClose.Visible = value; }
        }

        private QualetecButton CreateButton(string text, ButtonType buttonType)
        {
            // The name becomes, for example, btnClose; the ButtonType set here is what a click on
            // this button reports.
            var button = new QualetecButton { Name = "btn" + text, Text = text, ButtonType = buttonType, Margin = new Padding(2) };
            button.ButtonClick += OnButtonClick;
            _panel.Controls.Add(button);
            return button;
        }

        private void OnButtonClick(object sender, ButtonType buttonType, EventArgs e)
        {
            // Forwards the clicked button's sender, ButtonType and args unchanged; with no
            // subscriber the click is dropped.
            if (ButtonClick != null)
                ButtonClick(sender, buttonType, e);
        }
    }
}
