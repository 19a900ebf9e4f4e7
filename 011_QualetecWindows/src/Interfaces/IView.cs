/*
 * Joins form handling, event suspension, and custom property and action handling into one view
 * contract, adding a title, a form mode, a custom property event, and PrepareView and FinalizeView
 * steps.
 */
using System;
using Qualetec.Windows.Args;
using Qualetec.Windows.Plugins.ControlProvider;
using Qualetec.Windows.Plugins.Interfaces;

namespace Qualetec.Windows.Interfaces
{
    public interface IView : IFormHandler, ISuspendEvents, ICustomPropertyHandler, ICustomActionHandler
    {
        event Action<CustomPropertyEventArgs> GetingCustomProperty;

        #region Properties

        string Title { get; set; }

        FormMode FormMode { get; set; }

        #endregion Properties

        #region Methods

        void PrepareView();

        void FinalizeView();

        #endregion Methods
    }
}
