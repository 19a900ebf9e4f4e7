/*
 * Describes a view exposing only the customer-vehicle link control.
 */
namespace Qualetec.Windows.View.CustomerVehicle
{
    using Qualetec.Windows.View.Customer;
    using Qualetec.Windows.View.Vehicle;

    public interface ICustomerVehicleView
    {
        ICustomerVehicleControl CustomerVehicle { get; }
    }
}
