/*
 * Whether a transaction goes to a customer or to others.
 */
namespace TordeMex
{
    public enum TransactionToType
    {
        Customer = 0,

        Others = 1
        
    }

}
