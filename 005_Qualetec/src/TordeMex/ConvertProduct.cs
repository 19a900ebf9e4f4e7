/*
 * Product conversion targets; Undefined, Inventory and NonInventory are other names for the first
 * three values.
 */
namespace TordeMex
{
    public enum ConvertProduct
    {
        None = 0,

        ConvertToInventory = 1,

        ConvertToNonInventory = 2,
        Undefined = None, Inventory = ConvertToInventory, NonInventory = ConvertToNonInventory
    }

}
