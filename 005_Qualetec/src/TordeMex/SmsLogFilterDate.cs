/*
 * Which SMS log date, created or delivery, a filter uses.
 */
namespace TordeMex
{
    public enum SmsLogFilterDate
    {
        CreatedDate = 0,

        DeliveryDate = 1
    }

}
