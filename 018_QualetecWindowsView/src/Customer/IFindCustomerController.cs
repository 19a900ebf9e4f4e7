/*
 * Describes a callback that opens a customer for editing by an int id.
 */
namespace Qualetec.Windows.View.Customer
{
    public interface IFindCustomerController
    {
        void EditCustomer(int id);
    }
}
