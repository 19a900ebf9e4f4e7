/*
 * Carries the settings for a form passed to BuildForm: mode, type, modal display, saving outcome
 * and title.
 */
namespace Qualetec.Windows.Interfaces
{
    public interface IFormInformation
    {
        #region Properties

        FormMode FormMode { get; set; }

        FormType FormType { get; set; }

        FormModal Modal { get; set; }

        SavingType SavingType { get; set; }

        string FormTitle { get; set; }

        #endregion Properties
    }
}
