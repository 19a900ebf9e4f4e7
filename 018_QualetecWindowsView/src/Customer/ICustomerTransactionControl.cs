/*
 * Describes a control bound to one customer, exposing only that customer's id.
 */
using System;

namespace Qualetec.Windows.View.Customer
{
    public interface ICustomerTransactionControl
    {
        Guid CustomerId { get; }
    }
}
