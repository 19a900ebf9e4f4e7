/*
 * Declares the base contract of the preview and print views: two parameterless calls named for
 * preparing and finalizing the view.
 */
namespace Qualetec.Windows.View.Report
{
    public interface IReportView
    {
        void PrepareView();

        void FinalizeView();
    }
}
