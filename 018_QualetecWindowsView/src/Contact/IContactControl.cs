/*
 * Describes a contact editor with name, title, phone, mobile and email fields plus a flag marking
 * the primary contact.
 */
namespace Qualetec.Windows.View.Contact
{
    using Qualetec.Windows.Interfaces;

    using Qualetec.ComplextType;

    public interface IContactControl : IControlDataBinding
    {
        string FirstName { get; set; }

        string LastName { get; set; }

        string Title { get; set; }

        Phone Phone { get; set; }

        Phone Mobile { get; set; }

        string Email { get; set; }

        bool IsPrimary { get; set; }
    }
}
