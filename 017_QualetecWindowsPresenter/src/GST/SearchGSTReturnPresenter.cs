/*
 * Turns a Print click on the GST return screen into a report. The query control's period, GST
 * method and adjustment values go into a FindGstReturn request, and the single GstReturn in the
 * response becomes the report's only record. The report manager then opens that record for viewing
 * with a fixed system template. Every other button falls through to the base search presenter.
 */
using System;
using System.Collections.Generic;
using System.Linq.Dynamic;
using Qualetec.DorlaBex.Proxy;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Events;
using Qualetec.Windows.Common.Presenter;
using Qualetec.Windows.Commands;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Controls.Button;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.Plugins.ControlProvider;
using Qualetec.Windows.Presentation.Report;
using Qualetec.Windows.View.GST;
using TordeMex;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
 

namespace Qualetec.Windows.Presenter.GST
{
    public class SearchGSTReturnPresenter:SearchPresenter<IManageGSTReturnView>
    {
        private GSTCommandInfo commandInfo;
     

        public SearchGSTReturnPresenter(IManageGSTReturnView view, GSTCommandInfo commandInfo):base(view)
        {
            this.commandInfo = commandInfo;
           
        }

        public override void PreparePresenter()
        {   
            base.PreparePresenter();
        }

        protected override void OnButtonClick(object sender, ButtonType buttonType)
        {
            // Print is handled here and returns early, so the base handler never also runs for it;
            // every other button type is passed on unchanged.
            if (buttonType == ButtonType.Print)
            {               
                SearchGSTReturn();
                return;
            }
            base.OnButtonClick(sender, buttonType);
        }

        private void SearchGSTReturn()
        {
            // The report arguments, and with them the service call, are built before the command
            // reaches the report manager; View is passed as the form that handles the report.
            var command = new ReportCommand(FormModal.Open, new ReportCommandInfo()
            {
                ReportEventArgs = CreateReportArgs(),
                ReportAction = ReportAction.View,
                FormHandler = View
            });

            ApplicationManager.Manager<IReportManager>().Execute(command);
        }

        private ReportEventArgs CreateReportArgs()
        {
            // Combines the fixed template with the records fetched for the current query, with no
            // translator applied.
            return new ReportEventArgs(
                19,
                GetDefaultTemplate(),
                GetRecords(),
                TranslatorType.None);
        }

        private ReportTemplate GetDefaultTemplate()
        {
            // The template is fixed and flagged as a system template, so each print uses the same
            // report definition.
            var template = new ReportTemplate()
            {
                ReportName = "Qualetec.Windows.Reporting.Reports.GST.rptGstReturn",
                Id = Guid.Parse("7C09DDA4-8342-44C5-BF59-ED940D5EA0C0"),
                IsSystem = true
            };

            return template;
        }

        private IEnumerable<object> GetRecords()
        {
            
            // Reads the query control's values at the moment of printing, so edits made since a
            // previous print are picked up.
            var response = Agent.CompanyService.FindGstReturn(new FindGstReturnRequest
            {
                Start = View.GstReturnQueryControl.Start,
                End = View.GstReturnQueryControl.End,
                GstMethod = View.GstReturnQueryControl.GstMethod,
                DebitAdjustment = View.GstReturnQueryControl.DebitAdjustment,
                CreditAdjustment = View.GstReturnQueryControl.CreditAdjustment
            });

            // Wrapped in a one-element array because the report takes a sequence of records while
            // the service returns a single return object.
            return new[] { response.GstReturn  };  
        }

        protected override System.Linq.Dynamic.Query BuildQuery()
        {
            return null;
        }
    }
}
