/*
 * Shared user-facing message texts and the message box title for the Windows client's confirmation
 * and error prompts.
 */
namespace Qualetec.Windows.Common.Resource
{
    /// <summary>
    /// As const fields, these values are copied into each assembly that uses them, so a changed
    /// text takes effect only after dependents are rebuilt.
    /// </summary>
    public class Resource
    {
        public const string DeleteRecord_MSG_BOX_BODY = "Are you sure you want to delete this record?";
        public const string VoidRecord_MSG_BOX_BODY = "Are you sure you want to void this record?";
        public const string DeleteRecords_MSG_BOX_BODY = "Are you sure you want to delete this records?";
        /// <summary>
        /// {0} is a composite format placeholder, so callers must fill it, for example
        /// string.Format(UnAbleToSave_MSG_BOX_BODY, "invoice") gives "Unable to save invoice".
        /// </summary>
        public const string UnAbleToSave_MSG_BOX_BODY = "Unable to save {0}";
        public const string UnAbleToLoad_MSG_BOX_BODY = "Unable to loade {0}";
        public const string BlankTransaction_MSG_BOX_BODY = "A blank transaction cannot be saved. Add in at least one line in the grid.";
        public const string QualetecWorkShop_MSG_BOX_TITLE = "Qualetec workshop";
        public const string AcceptQuote_MSG_BOX_BODY = "Are you sure you want to accept this quote ?";
        public const string RejectQuote_MSG_BOX_BODY = "Are you sure you want to reject this quote ?";
        public const string Cancel_MSG_BOX_BODY = "Would you like to save your changes?";
        public const string CantConvertInvoiceWhileOpened_MSG_BOX_BODY = "Unable to convert to invoice while the selected work order is opened";
    }
}
