/*
 * Account record adding type, number prefix and number, name, opening balance, GST code and an
 * active flag to IDomainObject.
 */
namespace Qualetec.DorlaBex.Model
{
    public interface IAccount : IDomainObject
    {
        int AccountType { get; set; }
        string AccountNumberPrefix { get; set; }
        string AccountNumber { get; set; }
        string AccountName { get; set; }
        decimal OpeningBalance { get; set; }
        string Description { get; set; }
        int GstCode { get; set; }
        bool IsActive { get; set; }
    }
}
