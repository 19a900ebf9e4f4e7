/*
 * Find SMS templates.
 */
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.SMS.Controls;
using Qualetec.Windows.View.SMS;

namespace Qualetec.Windows.Presentation.SMS.Forms
{
    /// <summary>
    /// Finds SMS templates, with a FindTemplateControl holding the criteria and an SmsTemplateGrid
    /// holding the results, both placed by the inherited Arrange. FindTemplateControl and
    /// TemplateGrid hand the two controls to whoever drives the view.
    /// </summary>
    public class ManageSmsForm : SearchForm, IManageSmsView
    {
        private readonly FindTemplateControl _search = new FindTemplateControl();
        private readonly SmsTemplateGrid _grid = new SmsTemplateGrid();

        public ManageSmsForm()
        {
            Arrange(_search, _grid);
        }

        public IFindTemplateControl FindTemplateControl { get { return _search; } }
        public ISmsTemplateGrid TemplateGrid { get { return _grid; } }
    }
}
