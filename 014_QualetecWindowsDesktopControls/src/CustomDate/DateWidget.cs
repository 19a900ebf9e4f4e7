/*
 * Combines a date-type combo, a period combo and from/to date pickers into one filter, and exposes
 * their values as nullable properties that read and write the child controls directly. Setup must
 * run first: it passes DateType to the type combo, prepares both combos, sets both pickers to
 * today and creates the controller once. IsValid hands the check to that controller, and
 * ClearValues empties all four inputs.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Qualetec.DorlaBex.Model;
using Qualetec.Windows.Controls;
using Qualetec.Windows.Controls.Date;


namespace Qualetec.Windows.Desktop.Controls.CustomDate
{
    public partial class DateWidget : QualetecControl
    {
        /// <summary>
        /// Stays null until Setup runs, then one instance is kept and reused by later Setup calls.
        /// </summary>
        private DateWidgetController _controller;

         #region Contructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DateWidget"/> class.
        /// </summary>
        public DateWidget()
        {
            InitializeComponent();
           
        }

        #endregion


        #region Properties

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TordeMex.FilterDateType DateType { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal DateTypeCombo DateTypeCombo
        {
            get { return cboDateType; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal DatePeriodCombo PeriodCombo
        {
            get { return cboDateRange; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal CustomDateTimePicker StartDateControl
        {
            get { return dtpFrom; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal CustomDateTimePicker EndDateControl
        {
            get { return dtpTo; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int? DateTypeFilter
        {
            get { return cboDateType.DateTypeFilter; }
            set { cboDateType.DateTypeFilter = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int? DatePeriod
        {
            get { return cboDateRange.PeriodId; }
            set { cboDateRange.PeriodId = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime? StartDate
        {
            get { return dtpFrom.Value; }
            set { dtpFrom.Value = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime? EndDate
        {
            get { return dtpTo.Value; }
            set { dtpTo.Value = value; }
        }

        #endregion


        public override void Setup()
        {
            // This is set before the combo's own Setup call so that call already sees the chosen
            // type.
            cboDateType.DateType = DateType;
            cboDateType.Setup();
            cboDateRange.Setup();

            // Both ends start at today, which gives a one-day range until the user changes it.
            dtpFrom.Value = DateTime.Today;
            dtpTo.Value = DateTime.Today;
            SetupController();
            base.Setup();
         }

        public void ClearValues()
        {
            cboDateType.Clear();
            cboDateRange.Clear();
            // Null clears the pickers, so StartDate and EndDate return null afterward.
            dtpFrom.Value = null;
            dtpTo.Value = null;
        }

        private void SetupController()
        {
            if (_controller == null)
            {
                _controller = new DateWidgetController(this);
            }
        }


        public bool IsValid()
        {
            // If Setup has not run, the controller is still null and this call throws a
            // NullReferenceException.
            return _controller.IsValid();
        }


    }
}
