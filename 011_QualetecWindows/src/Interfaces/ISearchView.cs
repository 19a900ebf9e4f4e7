/*
 * Extends IView with a header text setter, a CloseForm call and a button click event.
 */
using Qualetec.Windows.Args;
using Qualetec.Windows.Controls.Button;

namespace Qualetec.Windows.Interfaces
{
    public interface ISearchView : IView
    {
        void HeaderText(string text);

        void CloseForm();

        event ButtonClickEventHandler OnButtonClick;
    }
}
