/*
 * Settings bag that describes how a form is opened; ApplicationManager.Show reads Modal to choose
 * between MDI child, dialog and free window.
 */
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.Manager
{
    public class FormInformation : IFormInformation
    {
        public FormMode FormMode { get; set; }

        public FormType FormType { get; set; }

        public FormModal Modal { get; set; }

        public string FormTitle { get; set; }

        public SavingType SavingType { get; set; }
    }
}
