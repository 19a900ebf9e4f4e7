/*
 * What to do with a report; PRINT_DIALOG is another name for Print, and View for Preview.
 */
namespace TordeMex
{
    public enum ReportAction
    {
        Print = 0,

        Preview = 1,

        Email = 2,

        Export = 3,
        PRINT_DIALOG = Print, View = Preview

    }

}
