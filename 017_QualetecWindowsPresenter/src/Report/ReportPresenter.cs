/*
 * Base class for report presenters bound to a view implementing IReportView. PreparePresenter
 * prepares the view and then calls the overridable InitializeData. In that method a subclass sets
 * LocalReport and calls CreateReport, which has a builder chosen by report id fill the report. The
 * class also writes the device-information XML used for rendering, converting the report's paper
 * size to centimetres. Dispose finalizes the view and disposes the LocalReport and the builder it
 * holds.
 */
using System;
using System.Data.SqlClient;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Args;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Events;
using Qualetec.Windows.Plugins.ControlProvider;
using Qualetec.Windows.Reporting;
using Qualetec.Windows.View.Report;
using ValroRen;
using Microsoft.Reporting.WinForms;
using System.Drawing.Printing;
using System.Text;
using System.Globalization;

namespace Qualetec.Windows.Presenter.Report
{
    public abstract class ReportPresenter<TView> : IPresenter<TView>
        where TView : IReportView
    { 
        #region Fields

        private TView view;
        private ReportCommandInfo commandInfo;
        private LocalReport localReport;
        private ReportBuilder _reportBuilder;

        #endregion

        public ReportPresenter(TView view, ReportCommandInfo commandInfo)
        {
            this.view = view;
            this.commandInfo = commandInfo;
        }

        #region Properties

        protected ReportCommandInfo CommandInfo
        {
            get { return commandInfo; }
        }

        /// <summary>
        /// Gets, sets the lcoal report object
        /// </summary>
        protected LocalReport LocalReport
        {
            get { return localReport; }
            set { localReport = value; }
        }

        /// <summary>
        /// Gets the report builder
        /// </summary>
        protected ReportBuilder ReportBuilder
        {
            get { return _reportBuilder; }
        }

        #endregion

        #region Presenter Overrides

        /// <summary>
        /// Looks up the builder type registered for the report id in ApplicationManager.Reports and
        /// creates it through ObjectFactory. It then sets Report on the command's event arguments
        /// to the current LocalReport, so a subclass must assign LocalReport first. The builder is
        /// kept in _reportBuilder so subclasses can rebuild through ReportBuilder later.
        /// </summary>
        protected virtual void CreateReport()
        {
            // Creates an instance of report builder
            var type = ApplicationManager.Reports[CommandInfo.ReportEventArgs.ReportId];
            _reportBuilder = (ReportBuilder)ObjectFactory.GetInstance(type, null);

            var reArg = CommandInfo.ReportEventArgs;
            reArg.Report = localReport;

            if (commandInfo.FormHandler != null)
            {
                // A property that is missing or not a string gives null.
                reArg.SearchCriteria = commandInfo.FormHandler.CustomProperty("ReportSearchCriteria") as string;
            }

            _reportBuilder.FormHandler = commandInfo.FormHandler;

            // creates the report
            _reportBuilder.CreateReport(CommandInfo.ReportEventArgs);
        }

        /// <summary>
        /// Returns the device information for rendering the report
        /// </summary>
        /// <returns>The device information</returns>
        protected string GetDeviceInfo(LocalReport localReport, ReportFormat format = ReportFormat.EMF)
        {
            // Builds the DeviceInfo XML for LocalReport.Render: the output format from the enum
            // name, the page width and height in centimetres with the invariant culture so the
            // decimal separator is a dot, and each margin as a fixed 2cm. For A4 portrait this
            // gives PageWidth 21cm and PageHeight 29.7cm.
            var pageSetting = localReport.GetDefaultPageSettings();

            var sb = new StringBuilder();
            sb.Append("<DeviceInfo>");
            sb.AppendFormat(" <OutputFormat>{0}</OutputFormat>", format.ToString());
            sb.AppendFormat(" <PageWidth>{0}cm</PageWidth>", GetInc(GetPageWidth(pageSetting)).ToString(CultureInfo.InvariantCulture));
            sb.AppendFormat(" <PageHeight>{0}cm</PageHeight>", GetInc(GetPageHeight(pageSetting)).ToString(CultureInfo.InvariantCulture));
            sb.AppendFormat(" <MarginTop>2cm</MarginTop>", GetInc(pageSetting.Margins.Top).ToString());
            sb.AppendFormat(" <MarginLeft>2cm</MarginLeft>", GetInc(pageSetting.Margins.Left).ToString());
            sb.AppendFormat(" <MarginRight>2cm</MarginRight>", GetInc(pageSetting.Margins.Right).ToString());
            sb.AppendFormat(" <MarginBottom>2cm</MarginBottom>", GetInc(pageSetting.Margins.Bottom).ToString());
            sb.Append("</DeviceInfo>");

            return sb.ToString();
        }

        protected decimal GetPageWidth(ReportPageSettings pageSetting)
        {
            // Returns the page width in centimetres, taking the long edge in landscape. Letter,
            // Legal and A4 use fixed sizes, and any other paper is converted from the size's own
            // dimensions.
            decimal width = 0;

            switch (pageSetting.PaperSize.Kind)
            {
                case PaperKind.Letter:
                    width = (pageSetting.IsLandscape) ? 27.94M : 21.59M;
                    break;
                case PaperKind.Legal:
                    width = (pageSetting.IsLandscape) ? 35.56M : 21.59M;
                    break;
                case PaperKind.A4:
                    width = (pageSetting.IsLandscape) ? 29.7M : 21M;
                    break;
                default:
                    // The paper size is in hundredths of an inch, and multiplying by 0.0254 gives
                    // centimetres. A portrait paper of 850 by 1100 gives 850 × 0.0254 = 21.59.
                    width = (pageSetting.IsLandscape ? pageSetting.PaperSize.Height : pageSetting.PaperSize.Width) * 0.0254M;
                    break;
            }
            return width;
        }

        protected decimal GetPageHeight(ReportPageSettings pageSetting)
        {
            // Mirror of GetPageWidth: portrait takes the long edge and landscape the short one.
            // For example, Legal gives 35.56 in portrait and 21.59 in landscape.
            decimal height = 0;

            switch (pageSetting.PaperSize.Kind)
            {
                case PaperKind.Letter:
                    height = (pageSetting.IsLandscape) ? 21.59M : 27.94M;
                    break;
                case PaperKind.Legal:
                    height = (pageSetting.IsLandscape) ? 21.59M : 35.56M;
                    break;
                case PaperKind.A4:
                    height = (pageSetting.IsLandscape) ? 21M : 29.7M;
                    break;
                default:
                    height = (pageSetting.IsLandscape ? pageSetting.PaperSize.Width : pageSetting.PaperSize.Height) * 0.0254M;
                    break;
            }
            return height;
        }

        protected decimal GetInc(decimal decimalToCount)
        {
            // Returns its argument unchanged, so the centimetre values pass straight through.
            return decimalToCount;
        }

        /// <summary>
        /// Gets the view
        /// </summary>
        public TView View
        {
            get { return view; }
        }

        public virtual void PreparePresenter()
        {
            // The view is prepared before InitializeData so that subclasses can use view members
            // such as View.Report there.
            this.View.PrepareView();
            InitializeData();
        }

        protected virtual void InitializeData()
        {
        }

        public virtual void ViewClosing()
        {
        }

        #endregion

        public event ExecuteItemHandler Executed;

        public event ExecuteItemHandler<ItemExecuteEventArgs> ItemExecuted;

        #region IDisposable members

        protected virtual void Dispose(bool disposing)
        {
            // Managed cleanup runs only when called with true, which Dispose() does. The view is
            // finalized and then cleared, so a second call skips it.
            if (disposing)
            {
                if (view != null)
                {
                    view.FinalizeView();
                    view = default(TView);
                }

                if (localReport != null)
                {
                    localReport.Dispose();
                }
                localReport = null;

                if (_reportBuilder != null)
                {
                    _reportBuilder.Dispose();
                }
                _reportBuilder = null;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        #endregion
    }
}
