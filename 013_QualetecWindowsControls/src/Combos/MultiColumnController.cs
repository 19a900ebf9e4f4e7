/*
 * Puts the combo's grid in a tool-window popup, places the popup under or above the combo, and
 * copies the clicked row's display-member value into the combo's text. The constructor builds the
 * popup, moves the grid into it and hooks the events. DrowDownClick shows the popup. Deactivation,
 * or a click that resolves a display value, hides it. When the combo is disposed, the handlers are
 * removed and the popup is disposed.
 */
using System.Windows.Forms;
using System.Drawing;
using Qualetec.Windows.Controls.Grid;
using System.Reflection;

namespace Qualetec.Windows.Controls.Combos
{
    internal class MultiColumnController
    {
        QualetecMultiColumnComboBox _combo;
        PopupForm _listContainer;
        public MultiColumnController(QualetecMultiColumnComboBox combo)
        {
            _combo = combo;
            InitializeControl();
        }
        void InitializeControl()
        {
            this._listContainer = new PopupForm();

            this._listContainer.SuspendLayout();
            this._listContainer.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this._listContainer.ShowInTaskbar = false;
            this._listContainer.KeyPreview = false;
            this._listContainer.SizeGripStyle = SizeGripStyle.Show;
            // Leaves a 10-pixel strip below the docked grid, inside the sizable popup.
            this._listContainer.Padding = new System.Windows.Forms.Padding(0, 0, 0, 10);
            // Manual start position lets the Location set in PopitionDroDownForm take effect.
            this._listContainer.StartPosition = FormStartPosition.Manual;
            this._listContainer.ControlBox = false;
            // The size is read only once, here; later DropDownHeight changes do not resize the
            // popup, and only the width is re-synced when it opens.
            this._listContainer.Height = _combo.DropDownHeight;
            this._listContainer.Width = _combo.DropDownWidth;

            QualetecDataGridView gridControl = this._combo.GridControl;
            gridControl.AllowUserToAddRows = false;
            gridControl.AllowUserToDeleteRows = false;
            gridControl.RowHeadersVisible = false;
            gridControl.ReadOnly = true;
            gridControl.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            gridControl.MultiSelect = false;
            gridControl.Dock = DockStyle.Fill;

            // Adding the grid makes the popup its parent, so the grid is shown inside the popup
            // rather than on the combo's form.
            this._listContainer.Controls.Add(gridControl);
           
            this._listContainer.ResumeLayout();
            AddEventHandlers();
        }

        

        void AddEventHandlers()
        {
            // Deactivate fires when the popup loses activation, for example on a click elsewhere,
            // which closes it.
            _listContainer.Deactivate += new System.EventHandler(_listContainer_Leave);
            _combo.GridControl.CellClick += new DataGridViewCellEventHandler(GridControl_CellClick);          
            _combo.Disposed += new System.EventHandler(_combo_Disposed);
        }

        void RemoveEventHandlers()
        {
            _listContainer.Deactivate -= new System.EventHandler(_listContainer_Leave);
            _combo.GridControl.CellClick -= new DataGridViewCellEventHandler(GridControl_CellClick);            
            _combo.Disposed -= new System.EventHandler(_combo_Disposed);
        }

        void _listContainer_Leave(object sender, System.EventArgs e)
        {
            HidePopup();
        }

        void GridControl_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // A RowIndex of -1 is the column header row, so header clicks are ignored.
            if (e.RowIndex > -1)
            {
                DataGridViewRow row = _combo.GridControl.Rows[e.RowIndex];

                if (row != null)
                {
                    if (!string.IsNullOrWhiteSpace(_combo.DisplayMember))
                    {
                        // The DisplayMember name must match a property of the bound item's type;
                        // if it does not, the text is left unchanged and the popup stays open.
                        PropertyInfo pi = row.DataBoundItem.GetType().GetProperty(_combo.DisplayMember);

                        if (pi != null)
                        {
                            _combo.Text = System.Convert.ToString(pi.GetValue(row.DataBoundItem, null));
                            HidePopup();
                        }
                    }
                }
            }
        }

        void _combo_Disposed(object sender, System.EventArgs e)
        {
            RemoveEventHandlers();
            // The popup is not in the combo's component container, so it is disposed here
            // alongside the combo.
            _listContainer.Dispose();
        }

        internal void DrowDownClick()
        {
            DiplayPopupForm();
        }

        void DiplayPopupForm()
        {
            _listContainer.BringToFront();
            // With UseDefaultDropDownWidth set, the popup matches the combo's current width each
            // time it opens.
            if (_combo.UseDefaultDropDownWidth) _listContainer.Width = _combo.Width;
            PopitionDroDownForm();

            this._listContainer.Show();
            // Selecting activates the popup, so a later Deactivate can hide it.
            this._listContainer.Select();
        }

        void HidePopup()
        {
            _listContainer.Hide();
        }

        void PopitionDroDownForm()
        {
            Form parentForm = _combo.FindForm();
            // Only the primary screen's working area decides whether the popup flips above the
            // combo.
            Rectangle sreenRectangle = Screen.PrimaryScreen.WorkingArea;
            Rectangle newDroDownRectangle = _combo.RectangleToScreen(_combo.ClientRectangle);
            newDroDownRectangle.Offset(0, _combo.Height);

            // Example: combo at screen Y 500, height 20, popup height 200, working-area bottom
            // 700. The rectangle starts at 520, and 520+20+200=740 exceeds 700, so it moves up 220
            // to 300. The popup then ends at 500, the combo's top.
            if ((newDroDownRectangle.Y + _combo.Height + this._listContainer.Height) > sreenRectangle.Bottom)
                newDroDownRectangle.Offset(0, -(_listContainer.Height + _combo.Height));

            _listContainer.Location = new Point(newDroDownRectangle.X, newDroDownRectangle.Y);
        }
    }
}
