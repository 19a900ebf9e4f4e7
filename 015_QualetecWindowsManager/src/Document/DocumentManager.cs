/*
 * Binds the document screen to AutoManager with a DocumentFormHolder and a DocumentFormBuilder,
 * and overrides only the add presenter factories.
 */
using Qualetec.Windows.Presenter.Document;
using Qualetec.Windows.Builder;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.Presentation.Document;
using Qualetec.Windows.Presenter;
using System.Windows.Forms;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Commands;

namespace Qualetec.Windows.Manager.Document
{
    public class DocumentManager : AutoManager, IDocumentManager
    {



        public DocumentManager()
            : base(new DocumentFormHolder())
        {

        }
        protected override FormBuilder CreateFormBuilder(IFormInformation formInfo, Command command = null)
        {
            return new DocumentFormBuilder(formInfo);
        }
        public override IPresenter CreateAddPresenter(Command command)
        {
            // Forwards a null info, so AddDocumentPresenter receives null as its
            // DocumentCommandInfo.
            return CreateAddPresenter(command, null);
        }
        public override IPresenter CreateAddPresenter(Command command, ICommandInfo commandInfo)
        {
            // The presenter gets the whole command rather than a view cast from the built form. An
            // info of another type is cast to null.
            return new AddDocumentPresenter(command, commandInfo as DocumentCommandInfo);
        }
    }
}
