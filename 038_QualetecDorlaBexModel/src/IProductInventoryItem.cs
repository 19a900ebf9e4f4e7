/*
 * Declares stock figures as decimals: QoH, allocated, on-order and available quantities, and two
 * minimum order levels.
 */
namespace Qualetec.DorlaBex.Model
{
    public interface IProductInventoryItem : IDomainObject
    {
        decimal QoH { get; set; }
        decimal QtyAllocated { get; set; }
        decimal QtyOnOrder { get; set; }
        decimal QtyAvailable { get; set; }
        decimal MinimumOrder { get; set; }
        decimal MinimumReOrder { get; set; }
    }
}
