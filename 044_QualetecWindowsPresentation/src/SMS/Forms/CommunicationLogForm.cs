/*
 * The log of sent text messages.
 */
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.SMS.Controls;
using Qualetec.Windows.View.SMS;

namespace Qualetec.Windows.Presentation.SMS.Forms
{
    /// <summary>
    /// Lists sent text messages, with a FindSmsSentControl holding the criteria above a
    /// MessageSentGrid of results, both placed by the inherited Arrange. FindControl and Grid hand
    /// those two controls to whoever drives the view.
    /// </summary>
    public class CommunicationLogForm : SearchForm, ICommunicationLogView
    {
        private readonly FindSmsSentControl _search = new FindSmsSentControl();
        private readonly MessageSentGrid _grid = new MessageSentGrid();

        public CommunicationLogForm()
        {
            Arrange(_search, _grid);
        }

        public IFindSmsSentControl FindControl { get { return _search; } }
        public IMessageSentGrid Grid { get { return _grid; } }
    }
}
