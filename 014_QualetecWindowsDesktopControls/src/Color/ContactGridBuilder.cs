using System.Windows.Forms;
using Qualetec.Windows.Plugins.Builder;

namespace Qualetec.Windows.Desktop.Controls.Color
{
    /// <summary>
    /// Builds the contact grid of a plugin tab for customers or suppliers.
    /// </summary>
    public class ContactGridBuilder : ControlBuilder
    {
        private readonly TordeMex.EntityType _ownerType;

        public ContactGridBuilder(TordeMex.EntityType ownerType)
        {
            _ownerType = ownerType;
        }

        public override Control Create()
        {
            return new ContactGrid { OwnerType = _ownerType, Dock = DockStyle.Fill };
        }
    }
}
