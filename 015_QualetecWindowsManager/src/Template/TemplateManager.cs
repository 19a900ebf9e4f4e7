/*
 * Routes template forms through AutoManager, choosing each presenter from the TemplateType carried
 * by a CommandTemplateInfo. The holder comes from the Templates namespace. Both the builder and
 * every presenter receive the whole command rather than a cast view. Add and edit use the same
 * three-way choice, and lock policy processing is replaced by an empty override.
 */
using Qualetec.Windows.Builder;
using Qualetec.Windows.Commands;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.Presentation.Template;
using Qualetec.Windows.Presenter;
using System;
using Qualetec.Windows.Presenter.Template;
using Qualetec.Windows.Common.CommandInfos;

namespace Qualetec.Windows.Manager.Template
{
    public class TemplateManager : AutoManager, ITemplateManager
    {
        public TemplateManager()
            : base(new Manager.Templates.TemplateFormHolder())
        {
        }

        protected override FormBuilder CreateFormBuilder(IFormInformation formInfo, Command command = null)
        {
            return new TemplateFormBuilder(formInfo, command);
        }

        public override IPresenter CreateSearchPresenter(Command command, ICommandInfo commandInfo)
        {
            return new SearchTemplatePresenter(command,
                commandInfo as CommandTemplateInfo);
        }

        public override IPresenter CreateAddPresenter(Command command)
        {
            return CreateAddPresenter(command, null);
        }

        public override IPresenter CreateAddPresenter(Command command, ICommandInfo commandInfo)
        {
            // Type 1 selects the quote presenter and type 2 the work order presenter. Any other
            // value, a null info, or an info of another type falls through to the invoice
            // presenter, which may then receive a null cInfo. For example, the one-argument
            // overload passes null and yields AddInvoiceTemplatePresenter.
            var cInfo = commandInfo as CommandTemplateInfo;
            if (cInfo != null && cInfo.TemplateType == 1)
            {
                return new AddQuoteTemplatePresenter(command, 
                    cInfo);
            }
            else if (cInfo != null && cInfo.TemplateType == 2)
            {
                return new AddWorkOrderTemplatePresenter(command,cInfo);
            }
            else
            {
                return new AddInvoiceTemplatePresenter(command, cInfo);
            }
        }

        public override IPresenter CreateEditPresenter(Command command)
        {
            return CreateEditPresenter(command, null);
        }

        public override IPresenter CreateEditPresenter(Command command, ICommandInfo commandInfo)
        {
            // Uses the same number mapping as the add factory, so a change to TemplateType values
            // must be made in both methods.
            var cInfo = commandInfo as CommandTemplateInfo;
            if (cInfo != null && cInfo.TemplateType == 1)
            {
                return new EditQuoteTemplatePresenter(command,
                    cInfo);
            }
            else if (cInfo != null && cInfo.TemplateType == 2)
            {
                return new EditWorkOrderTemplatePresenter(command, cInfo);
            }
            else
            {
                return new EditInvoiceTemplatePresenter(command, cInfo);
            }
        }

        /// <summary>
        /// Replaces the base lock processing with no action for any id.
        /// </summary>
        public override void ProcessLockPolicy(Guid id)
        {
        }
    }
}
