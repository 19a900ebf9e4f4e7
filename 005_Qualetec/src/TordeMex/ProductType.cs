/*
 * Kinds of product, including kits and their child items, with None as zero.
 */
namespace TordeMex
{
    public enum ProductType
    {

        None = 0,

        Inventory = 1,

        NonInventory = 2,

        Kit = 3,

        KitChild = 4,

        Service = 5,
    }

}
