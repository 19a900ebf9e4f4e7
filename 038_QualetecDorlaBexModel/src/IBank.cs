/*
 * Bank record holding an account number and account name.
 */
namespace Qualetec.DorlaBex.Model
{
    public interface IBank : IDomainObject
    {
        string BankAccountNumber { get; set; }
        string BankAccountName { get; set; }
    }
}
