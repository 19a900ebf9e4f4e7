/*
 * Declares paired begin and end calls around data binding on a control.
 */
namespace Qualetec.Windows.Interfaces
{
    public interface IControlDataBinding
    {
        void BeginDataBinding();

        void EndDataBinding();
    }
}
