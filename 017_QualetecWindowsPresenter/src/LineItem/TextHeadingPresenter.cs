/*
 * Base for the add and edit text heading presenters: it takes its view and LineItemCommandInfo
 * from the command, keeps the heading record in TextHeader, copies the view's heading text into it
 * before saving, and publishes it through the record changed event. Subclasses supply Execute and
 * must set TextHeader before saving.
 */
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.View.LineItem;
using System.Collections.Generic;

namespace Qualetec.Windows.Presenter.LineItem
{
    using LineItem = Qualetec.DorlaBex.Service.Common.DTO.LineItem;

    public abstract class TextHeadingPresenter: ModePresenter<ITextHeadingView>
    {
        #region Fields
        private Command _command;
        private LineItemCommandInfo _commandInfo;
        #endregion

        #region Ctors
        /// <summary>
        /// The form is cast with as, so a form that is not an ITextHeadingView gives the base a
        /// null view; the command info is likewise null unless it is a LineItemCommandInfo.
        /// </summary>
        protected TextHeadingPresenter(Command command)
            : base(command.FormBuilder.Form as ITextHeadingView)
        {
            _command = command as Command;
            _commandInfo = (Command.CommandInfo as LineItemCommandInfo);
        }
        #endregion

        #region Properties
        protected LineItem TextHeader { get; set; }
        /// <summary>
        /// The add presenter sets this to the other lines the server returned along with a new
        /// heading.
        /// </summary>
        protected List<LineItem> AffectedLineItems { get; set; }
        protected Command Command { get { return _command; } }
        protected LineItemCommandInfo CommandInfo { get { return _commandInfo; } }
        #endregion

        #region Overrides
        protected abstract override bool Execute();  
      
        protected override void InitializeData()
        {
            base.InitializeData();
        }

        protected override void ProcessDataTobeSaved()
        {
            // TextHeader must already be set here: the add presenter creates it first, and the
            // edit presenter loads it in PreparePresenter.
            TextHeader.ProductDescription = View.TextHeading;
        }

        protected void NotifyChange(RecordState state)
        {            
            ObserverHelper.GetEvent<RecordChangedEvent<LineItem>>().Publish(new RecordChangedEventArgs<LineItem>(new[] { TextHeader }, state));
        }
        #endregion



    }
}
