/*
 * Wraps a combo box with a validator and a tooltip that it owns: the validation and tooltip
 * properties forward to those objects, and SetupValidator attaches this control to the validator
 * and turns checking on or off from RequiredField. SelectedValue and SelectedItem hide the base
 * members and route access through ControlHelper.SynchronizeContext. When AutoComplete is switched
 * on, the suggestion list is built once from the DisplayMember values of the bound list, so
 * DataSource and DisplayMember must be set before it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reactive.Linq;
using System.Windows.Forms;
using Qualetec.Windows.Validator;

namespace Qualetec.Windows.Controls.Combos
{
    public class QualetecCombo : ComboBox, IValidationControl, IListControl
    {
        private bool _requiredField;
        private string _validationMessage;
        private bool _autoComplete;
        private RequiredFieldMultiColumnListValidator fieldValidator;
        private QualetecToolTip qualetecToolTip;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Create QualetecCombo
        /// </summary>
        public QualetecCombo()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This setter and ValidationMessage both re-run SetupValidator, so they may be set in
        /// either order; the message reaches the validator only while RequiredField is true.
        /// </summary>
        public bool RequiredField
        {
            get { return this._requiredField; }
            set
            {
                this._requiredField = value;
                this.SetupValidator();
            }
        }

        /// <summary>
        /// Defaults to true, as set in InitializeComponent.
        /// </summary>
        public bool ShouldbeInList
        {
            get { return this.fieldValidator.ShouldbeInList; }
            set { this.fieldValidator.ShouldbeInList = value; }
        }

        public string NoInListMessage
        {
            get { return this.fieldValidator.NotInListMessage; }
            set { this.fieldValidator.NotInListMessage = value; }
        }

        public string ValidationMessage
        {
            get { return _validationMessage; }
            set
            {
                _validationMessage = value;
                SetupValidator();
            }
        }

        /// <summary>
        /// The name of the this controls ValidationContainer
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ValidationContainerName { get; set; }

        /// <param name="e"></param>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            // Delete raises SelectedValueChanged without changing the selection, letting listeners
            // re-read the value after the edit.
            if (e.KeyCode == Keys.Delete)
            {
                this.OnSelectedValueChanged(EventArgs.Empty);
            }
            base.OnKeyUp(e);
        }

        private void SetupValidator()
        {
            // The control is attached only once; later calls just refresh the message and the
            // on/off flag.
            if (this.fieldValidator.ControlToValidate == null)
                this.fieldValidator.ControlToValidate = this; 

            if (_requiredField)
            {
                this.fieldValidator.ErrorMessage = ValidationMessage;
                this.fieldValidator.NeedToValidate = true;
            }
            else
                this.fieldValidator.NeedToValidate = false;
        }

        public new object SelectedValue
        {
            get
            {
                object value = null;
                // The lambda assigns the captured local, which is returned afterward.
                ControlHelper.SynchronizeContext(d=> value = base.SelectedValue,null);
                return value;
            }
            set
            {
                ControlHelper.SynchronizeContext(d=> base.SelectedValue = d, value);
            }
        }

        public new object SelectedItem
        {
            get
            {
                object value = null;
                ControlHelper.SynchronizeContext(item => value = base.SelectedItem,null);
                return value;
            }
            set
            {
                ControlHelper.SynchronizeContext(val => base.SelectedItem = val, value);   
            }
        }

        public bool DisplayToolTip
        {
            get { return this.qualetecToolTip.DisplayToolTip; }
            set { this.qualetecToolTip.DisplayToolTip = value; }
        }

        public string ToolTipText
        {
            get { return this.qualetecToolTip.ToolTipText; }
            set { this.qualetecToolTip.ToolTipText = value; }
        }

        public string ToolTipTitle
        {
            get { return this.qualetecToolTip.Title; }
            set { this.qualetecToolTip.Title = value; }
        }

        object IListControl.DataSource
        {
            get { return this.DataSource; }
            set { this.DataSource = value; }
        }
       

        /// <summary>
        /// Setup AutoComplete
        /// </summary>
        [DefaultValue(false)]
        public bool AutoComplete
        {
            get { return this._autoComplete; }
            set
            {
                this._autoComplete = value;
                if (this._autoComplete)
                {
                    // The source is reset to None before the mode changes, then pointed at a fresh
                    // collection, so suggestions from an earlier enable are dropped. Turning the
                    // option off only sets the mode to None and leaves the collection in place.
                    this.AutoCompleteSource = AutoCompleteSource.None;
                    this.AutoCompleteMode = AutoCompleteMode.Suggest;
                    this.AutoCompleteSource = AutoCompleteSource.CustomSource;
                    this.AutoCompleteCustomSource = new AutoCompleteStringCollection();
                    this.SetupAutoCompleteSource();
                }
                else
                    this.AutoCompleteMode = AutoCompleteMode.None;
            }
        }

        protected virtual void SetupAutoCompleteSource()
        {
            // Nothing is built unless DisplayMember is set and DataSource is a non-empty
            // IBindingList.
            if (string.IsNullOrWhiteSpace(DisplayMember))
                return;
            var ds = this.DataSource as IBindingList;
            if (ds != null && ds.Count > 0)
            {
                // The property is looked up on the first item only, so every item is assumed to
                // expose the same DisplayMember property.
                var pd = TypeDescriptor.GetProperties(ds[0]).Cast<PropertyDescriptor>()
                    .FirstOrDefault(p => p.Name == this.DisplayMember);

                if (pd != null)
                {
                    // Each item's display text is added once: a list showing Paris, Lyon, Paris
                    // yields two suggestions. Values that are not strings come through as null.
                    var counter = Observable.Range(0, ds.Count);
                    counter.Subscribe(x =>
                    {
                        var item = pd.GetValue(ds[x]) as string;
                        if (!AutoCompleteCustomSource.Contains(item))
                            AutoCompleteCustomSource.Add(item);
                    });
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the tooltip, so disposing it releases the tooltip too.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.fieldValidator = new Qualetec.Windows.Validator.RequiredFieldMultiColumnListValidator();
            this.qualetecToolTip = new global::Qualetec.Windows.Controls.QualetecToolTip(this.components);
            this.SuspendLayout();
            // 
            // fieldValidator
            // 
            this.fieldValidator.ControlToValidate = null;
            this.fieldValidator.ErrorMessage = null;
            this.fieldValidator.InitialValue = null;
            this.fieldValidator.MessageInterval = 5000;
            this.fieldValidator.RequiredFieldColor = System.Drawing.SystemColors.Info;
            this.fieldValidator.ShouldbeInList = true;
            // 
            // qualetecToolTip
            // 
            this.qualetecToolTip.Control = this;
            this.qualetecToolTip.DisplayToolTip = false;
            this.qualetecToolTip.Title = "";
            this.qualetecToolTip.ToolTipText = null;
            this.ResumeLayout(false);
        }

    }
}
