/*
 * Wires note commands to the note form builder and to the add and edit presenters over
 * AutoManager. Both presenters take the form cast to INoteView and the info cast to
 * NoteCommandInfo. The one-argument overloads forward a null info.
 */
using Qualetec.Windows.Builder;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.Presentation.Note;
using Qualetec.Windows.Presenter;
using Qualetec.Windows.Presenter.Note;
using Qualetec.Windows.Presenter.PaymentTerm;
using Qualetec.Windows.View.Note;
using System;

namespace Qualetec.Windows.Manager.Note
{
    public class NoteManager : AutoManager, INoteManager
    {

        public NoteManager()
            : base(new NoteFormHolder())
        {
        }

        protected override FormBuilder CreateFormBuilder(IFormInformation formInfo, Command command = null)
        {
            // Every note command gets the same builder, and the command argument is not consulted.
            return new NoteFormBuilder(formInfo);
        }

        public override IPresenter CreateAddPresenter(Command command)
        {
            // This supplies a null info, so the presenter runs without a NoteCommandInfo.
            return CreateAddPresenter(command, null);
        }

        public override IPresenter CreateAddPresenter(Command command, ICommandInfo commandInfo)
        {
            // The as-casts produce null rather than throwing when the form or the info has another
            // type.
            return new AddNotePresenter(command.FormBuilder.Form as INoteView, commandInfo as NoteCommandInfo);
        }

        public override IPresenter CreateEditPresenter(Command command)
        {
            return CreateEditPresenter(command, null);
        }

        public override IPresenter CreateEditPresenter(Command command, ICommandInfo commandInfo)
        {
            return new EditNotePresenter(command.FormBuilder.Form as INoteView, commandInfo as NoteCommandInfo);
        }

        public override IPresenter CreateSearchPresenter(Command command, ICommandInfo commandInfo)
        {
            throw new NotImplementedException();
        }
    }
}
