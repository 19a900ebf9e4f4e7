/*
 * Defines a supplier payment search screen that combines a criteria control, a paged result grid
 * and an edit switch.
 */
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.View.SupplierPayment
{
    public interface IFindSupplierPaymentView : ISearchView
    {
        IFindPaidPaymentControl FindPaidControl { get; }

        IPaidPaymentGrid PaidPaymentGrid  {get;}

        bool AllowEdit {set;}
    }
}
