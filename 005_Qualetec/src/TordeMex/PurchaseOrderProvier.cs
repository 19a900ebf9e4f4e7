/*
 * Outside purchase order providers; PartsTrader is the only one besides None.
 */
namespace TordeMex
{
    public enum PurchaseOrderProvier
    {
        None = 0,

        PartsTrader = 1,
    }

}
