/*
 * Backs the add-template screen. It puts focus in the template field when the screen is prepared
 * and swaps the bound template for the object returned by CreateNew before saving. It then sends
 * that object to the company service's add call. When the save completes, it raises Executed with
 * the template's Id and tells observers a record was added.
 */
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Observer;
using Qualetec.Windows.Commands;
using Qualetec.Windows.CommandInfos;

using ApplicationManager = Qualetec.Windows.ApplicationManager;

namespace Qualetec.Windows.Presenter.SMS
{
	public class AddSmsTemplatePresenter : SmsTemplatePresenter
	{
		public override event ExecuteItemHandler Executed;

		public AddSmsTemplatePresenter(Command command, ICommandInfo commandInfo) : base(command, commandInfo) { }

		public override void PreparePresenter()
		{
			View.SmsTemplate.InitialFocus();
			base.PreparePresenter();
		}

		protected override void ProcessDataTobeSaved()
		{
			// SmsTemplate is reassigned before the base step, so the base processing, Execute and
			// OnSaved all work on the object CreateNew returned.
			SmsTemplate = SmsTemplate.CreateNew();
			base.ProcessDataTobeSaved();
		}

		protected override bool Execute()
		{
			var response = Agent.CompanyService.AddSmsTemplate(new AddSmsTemplateRequest
			{
				Template = SmsTemplate,
			});

			// A failed add only shows a warning, and returning false is the caller's only signal;
			// this class raises Executed nowhere but in OnSaved.
			if (!response.Success)
			{
				ApplicationManager.MessageShowWarning(response.Message, "Qualetec workshop");
			}

			return response.Success;
		}

		protected override void OnSaved()
		{
			if (Executed != null)
			{
				Executed(SmsTemplate.Id);
			}
			NotifyChanged(RecordState.AddNew);
		}

		protected override void SetTitle()
		{
			View.Title = "Add SMS Template";
		}
	}
}
