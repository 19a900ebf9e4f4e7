/*
 * Describes the main employee editor holding code, names, email, mobile and home phones and a
 * physical address, and able to set initial focus.
 */
namespace Qualetec.Windows.View.Employee
{
    using Qualetec.Windows.Interfaces;

    using Qualetec.ComplextType;

    public interface IEmployeeControl : IControlDataBinding
    {
        string EmployeeCode { get; set; }

        string FirstName { get; set; }

        string LastName { get; set; }
        
        string Email { get; set; }

        Phone Mobile { get; set; }

        Phone PhoneHome { get; set; }

        Address PhysicalAddress { get; set; }

        void InitialFocus();

    }
}
