namespace TordeMex
{
    public enum ConvertProduct
    {
        None = 0,

        ConvertToInventory = 1,

        ConvertToNonInventory = 2
    }

}
