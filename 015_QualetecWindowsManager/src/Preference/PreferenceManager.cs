/*
 * Serves preference editing on top of AutoManager. The form builder is the preference builder
 * whatever the command, and the edit presenter is built from that form cast to IPreferenceView.
 */
using Qualetec.Windows.Builder;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.Presenter;
using System;

namespace Qualetec.Windows.Manager.Preference
{
    public class PreferenceManager : AutoManager, IPreferenceManager
    {
        public PreferenceManager()
            : base(new PreferenceFormHolder())
        {
            this.LoadPreferencesType();
        }

        void LoadPreferencesType()
        {

        }


        protected override FormBuilder CreateFormBuilder(IFormInformation formInfo, Command command = null)
        {
            // The name is fully qualified because the Presentation.Preferences namespace is not
            // imported at the top of the file.
            return new Presentation.Preferences.PreferenceFormBuilder(formInfo);
        }
        public override IPresenter CreateAddPresenter(Command command, ICommandInfo commandInfo)
        {
            throw new NotImplementedException();
        }

        public override IPresenter CreateAddPresenter(Command command)
        {
            throw new NotImplementedException();
        }

        public override IPresenter CreateEditPresenter(Command command, ICommandInfo commandInfo)
        {
            // The command info is dropped and the presenter is constructed from the view alone, so
            // both edit overloads give the same result.
            return new Presenter.Preference.EditPreferencePresenter(
                        command.FormBuilder.Form as View.Preference.IPreferenceView);
        }

        public override IPresenter CreateEditPresenter(Command command)
        {
            // Passing null has no effect here, because the two-argument overload never reads the
            // info.
            return CreateEditPresenter(command, null);
        }

        public override IPresenter CreateSearchPresenter(Command command, ICommandInfo commandInfo)
        {
            throw new NotImplementedException();
        }

        
    }
}
