/*
 * Combo box whose items are custom list objects, which can be selected directly or by their
 * numeric id. CreateSource makes an AsyncBindingList tied to this control and installs it as the
 * data source. The id setter can only find items when the data source is that list. Setup lazily
 * creates a controller that is given this control, and the data-binding pair wraps changes in
 * matching begin and end calls.
 */
namespace Qualetec.Windows.Desktop.Controls.CustomList
{
    using Qualetec.Windows.Controls;
    using Qualetec.Windows.Desktop.Controls.CustomList.Controllers;
    using Qualetec.Windows.Interfaces;
    using System.ComponentModel;
    using System.Linq;
    using CustomListDTO = Qualetec.DorlaBex.Service.Common.DTO.CustomList;


    public class CustomListCombo : Qualetec.Windows.Controls.Combos.CustomComboBox, IControlDataBinding
    {
        private CustomListComboController _controller;

        /// <summary>
        /// Type of custom list.
        /// </summary>
        public TordeMex.CustomListType CustomListTypeId
        {
            get;
            set;
        }

        /// <summary>
        /// Id of selected custom list.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int CustomListId
        {
            get
            {
                var customList = SelectedCustomList;
                // Returns -1 when nothing is selected or the selected item is not a custom list.
                return (customList != null) ? customList.CustomListId : -1;
            }
            set
            {
                var source = DataSource as AsyncBindingList<CustomListDTO>;
                if (source != null)
                {
                    // Takes the first item with a matching id; if none matches, the selected item
                    // is set to null.
                    var custList = source
                        .Where(f => f.CustomListId.Equals(value))
                        .FirstOrDefault();
                    base.SelectedItem = custList;
                }
                else
                {
                    // Without a custom list source there is nothing to search, so the selected
                    // value is set to null.
                    base.SelectedValue = null;
                }
            }
        }

        /// <summary>
        /// Selected custom list.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CustomListDTO SelectedCustomList
        {
            get
            { return (SelectedItem as CustomListDTO); }
            set
            { base.SelectedItem = value; }
        }

        /// <summary>
        /// Setup basic code.        
        /// </summary>
        public override void Setup()
        {
            base.Setup();

            // This guard keeps repeated Setup calls from replacing the existing controller.
            if (_controller == null)
            {
                _controller = new CustomListComboController(this);
            }
        }

        public AsyncBindingList<CustomListDTO> CreateSource()
        {
            var source = new AsyncBindingList<CustomListDTO>(this);

            base.DataSource = source;

            return source;
        }

        #region Implementacja IControlDataBinding

        public void BeginDataBinding()
        {
            base.BeginBinding();
            base.BeginUpdate();
        }

        public void EndDataBinding()
        {
            // Ends in the reverse order of BeginDataBinding, so the two calls must be made as a
            // pair.
            base.EndUpdate();
            base.EndBinding();
        }

        #endregion
    }
}
