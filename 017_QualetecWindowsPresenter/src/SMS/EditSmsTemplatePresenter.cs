/*
 * Backs the edit-template screen. It loads the template whose id is View.UniqueId from the company
 * service, inside a data-binding bracket, and shows that template's name in the title. Edits are
 * saved through the update call, with a warning on failure. After a save it raises Executed with
 * the template's Id and tells observers a record was edited.
 */
using System.Linq;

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
	public class EditSmsTemplatePresenter : SmsTemplatePresenter
	{
		public override event ExecuteItemHandler Executed;

		public EditSmsTemplatePresenter(Command command, ICommandInfo commandInfo) : base(command, commandInfo) { }

		protected override void InitializeData()
		{
			try
			{
				// The finally block makes EndDataBinding run even if the lookup,
				// InitializeTemplateData or base initialization throws, so the view never stays in
				// binding mode.
				View.BeginDataBinding();
				// SmsTemplate is assigned first so the initialization steps after it see the
				// loaded record.
				SmsTemplate = GetSmsTemplate();
				if (SmsTemplate == null) return;
				InitializeTemplateData();
				base.InitializeData();
			}
			finally
			{
				View.EndDataBinding();
			}
		}

		protected override bool Execute()
		{
			var response = Agent.CompanyService.UpdateSmsTemplate(new UpdateSmsTemplateRequest
			{
				Template = SmsTemplate,
			});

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
			NotifyChanged(RecordState.Edit);
		}

		protected override void SetTitle()
		{
			if (SmsTemplate == null) return;
			View.Title = string.Format("Edit SMS Template -- {0}", SmsTemplate.TemplateName);
		}

		private SmsTemplate GetSmsTemplate()
		{
			var response = Agent.CompanyService.FindSmsTemplate(new FindSmsTemplateRequest
			{
				TemplateId = View.UniqueId,
			});

			// On failure the method warns and returns null; otherwise it returns the first entry
			// of SmsTemplates, or null when the list is empty.
			if (!response.Success)
			{
				ApplicationManager.MessageShowWarning(response.Message, "Qualetec workshop");
				return null;
			}

			return response.SmsTemplates.FirstOrDefault();
		}
	}
}
