/*
 * Record areas a date filter can target, numbered 0 to 10, with Quote first and SmsLog last.
 */
namespace TordeMex
{
    public enum FilterDateType
    {
        Quote = 0,
        WorkOrder = 1,
        Invoice = 2,
        ReceivedPayment = 3,
        Order = 4,
        Bill = 5,
        IssuePayment = 6,
        Customer = 7,
        Supplier = 8,
        Vehicle = 9,
        SmsLog = 10
        
    }
}
