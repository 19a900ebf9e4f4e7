/*
 * A category combo whose Setup binds it to category names by Id and builds a right-click menu
 * whose Add, Edit and Delete items call the controller. Only after that does Setup create the
 * controller and run the base Setup. The menu handlers look up _controller when they are clicked,
 * so the controller only has to exist by the time an item is clicked.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Controls;
using Qualetec.Windows.Desktop.Controls.CustomTextCombo;
using Qualetec.Windows.Desktop.Controls.Product.Controllers;

namespace Qualetec.Windows.Desktop.Controls.Product
{
    /// <summary>
    /// Offers the product categories, with Add, Edit and Delete Category in its right-click menu;
    /// the CategoriesComboController created by Setup loads the list and carries out the menu.
    /// </summary>
    public class CategoriesCombo : CustomMultiColumnCombo
    {
        private CategoriesComboController _controller;
        private ContextMenuStrip ctms;
        private ToolStripMenuItem mnuAdd;
        private ToolStripMenuItem mnuEdit;
        private ToolStripMenuItem mnuDelete;

        public CategoriesCombo()
        {
            Caption = "Category";
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Guid? CategoryId
        {
            // Null when nothing is selected or when the selected value is not a Guid.
            get { return SelectedValue as Guid?; }
            set { SelectedValue = value; }
        }

        public override void Setup()
        {
            DisplayMember = "CategoryName";
            ValueMember = "Id";
            AddColumn("Id", "Id", "Id", false);
            AddColumn("CategoryName", "Description", "CategoryName", DataGridViewAutoSizeColumnMode.Fill, true);

            ctms = new ContextMenuStrip();
            mnuAdd = new ToolStripMenuItem("&Add Category", Properties.Resources.tsbAdd_Image, (s, e) => _controller.AddCategory());
            mnuEdit = new ToolStripMenuItem("&Edit Category", Properties.Resources.tsbEdit_Image, (s, e) => _controller.EditCategory());
            mnuDelete = new ToolStripMenuItem("&Delete Category", Properties.Resources.tsbDelete_Image, (s, e) => _controller.DeleteCategory());
            ctms.Items.AddRange(new ToolStripItem[] { mnuAdd, mnuEdit, mnuDelete });
            // Checked each time the menu opens: with no category selected, only Add can be chosen.
            ctms.Opening += (s, e) => mnuEdit.Enabled = mnuDelete.Enabled = CategoryId.HasValue;
            ContextMenuStrip = ctms;

            // Created on the first Setup only; a later Setup keeps the first controller.
            if (_controller == null) _controller = new CategoriesComboController(this);
            base.Setup();
        }

        public AsyncBindingList<ItemCategory> CreateSource()
        {
            // Each call binds a new, empty list in place of the old one, so items loaded earlier
            // leave the combo.
            var source = new AsyncBindingList<ItemCategory>(this);
            DataSource = source;
            return source;
        }
    }
}
