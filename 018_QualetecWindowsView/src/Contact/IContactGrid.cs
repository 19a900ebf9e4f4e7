/*
 * Describes a bindable contact grid scoped to one owner, given as a Guid plus a
 * TordeMex.EntityType, with a read-only selected contact.
 */
namespace Qualetec.Windows.View.Contact
{
    using Qualetec.Windows.Interfaces;
    using System;

    using Qualetec.DorlaBex.Service.Common.DTO;
    using Qualetec.Windows.Controls;

    public interface IContactGrid : IGridControl<Contact>, IControlDataBinding
    {
        System.Guid OwnerId { get; set; }

        TordeMex.EntityType OwnerType { get; set; }

        Contact SelectedContact { get; }
    }
}
