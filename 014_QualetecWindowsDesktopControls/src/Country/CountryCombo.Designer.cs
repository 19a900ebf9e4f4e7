namespace Qualetec.Windows.Desktop.Controls.Country
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Windows.Forms;

    public class CountryCombo : ComboBox, ICountryCombo
    {
        private CountryController _controller;
        private int _defaultCountryId;
        private System.ComponentModel.IContainer components;

        public CountryCombo()
        {
            this.InitializeComponent();

        }

        public bool RequiredField { get; set; }

        public bool DisplayToolTip { get; set; }

        public bool ShouldbeInList { get; set; }

        public string ToolTipText { get; set; }

        public string ToolTipTitle { get; set; }

        public string ValidationMessage { get; set; }

        public void Setup()
        {
            this._controller = new CountryController(this);
            this._controller.Setup();
        }


        public int DefaultCountry
        {
            get { return this._defaultCountryId; }
            set
            {
                this._defaultCountryId = value;
                this.SelectedValue = value;
            }
        }


        public void BindCountries(List<RegionInfo> regions)
        {
            this.ValueMember = "GeoId";
            this.DisplayMember = "EnglishName";
            this.DataSource = regions;
            this.SelectedValue = 0;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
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
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
