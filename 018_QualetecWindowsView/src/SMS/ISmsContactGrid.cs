/*
 * Declares the contact picker grid; FilterSource is an AsyncBindingList of ContactSummary that can
 * be read and replaced, while Contacts and SelectedContacs are read-only sequences.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Controls;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.View.SMS
{
    public interface ISmsContactGrid : IGridControl<ContactSummary>, ISynchronizeInvoke, IControlDataBinding
    {
        IEnumerable<ContactSummary> SelectedContacs { get; }

        AsyncBindingList<ContactSummary> FilterSource { get; set; }

        IEnumerable<ContactSummary> Contacts { get; }
    }
}
