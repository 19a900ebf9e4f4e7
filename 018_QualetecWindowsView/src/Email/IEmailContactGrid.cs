/*
 * Describes a bindable ContactSummary grid that returns a sequence of selected contacts and has a
 * settable FilterSource list.
 */
namespace Qualetec.Windows.View.Email
{
    using System.Collections.Generic;

    using Qualetec.DorlaBex.Service.Common.DTO;
    using Qualetec.Windows.Controls;
    using Qualetec.Windows.Interfaces;

    public interface IEmailContactGrid : IGridControl<ContactSummary>, IControlDataBinding
    {
        IEnumerable<ContactSummary> SelectedContacs { get; }

        AsyncBindingList<ContactSummary> FilterSource { get; set; }

    }
}
