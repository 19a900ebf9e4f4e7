/*
 * Fills a CustomListCombo while it is being constructed. It sets Description as the display member
 * and CustomListId as the value member, and gets an empty source bound to the combo. It then asks
 * the company service for the entries of the combo's CustomListTypeId and adds them inside the
 * combo's data-binding bracket, so the list redraws once.
 */
namespace Qualetec.Windows.Desktop.Controls.CustomList.Controllers
{
    using Qualetec.DorlaBex.Proxy;
    using Qualetec.DorlaBex.Service.Common.Request;

    /// <summary>
    /// Fills the combo with the entries of its custom list type.
    /// </summary>
    public class CustomListComboController
    {
        private readonly CustomListCombo _combo;

        public CustomListComboController(CustomListCombo combo)
        {
            _combo = combo;
            _combo.DisplayMember = "Description";
            _combo.ValueMember = "CustomListId";
            var lists = _combo.CreateSource();

            var response = Agent.CompanyService.FindCustomList(new FindCustomListRequest { CustomListTypeId = (int)_combo.CustomListTypeId });
            // On failure the user sees a warning and the combo stays bound to an empty list.
            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to load the list");
                return;
            }

            try
            {
                _combo.BeginDataBinding();
                lists.AddRange(response.CustomList);
            }
            finally
            {
                _combo.EndDataBinding();
            }
            // Cleared after filling, so no entry starts out selected.
            _combo.SelectedValue = null;
        }
    }
}
