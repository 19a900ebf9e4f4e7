namespace TordeMex
{
    public enum PartsTraderRequestStatus
    {
        DRAFT	                                = 0,
        OPEN	                                = 1,
        CLOSED	                                = 2,
        APPROVED	                            = 3,
        WITHDRAWN	                            = 4,
        CANCELLED	                            = 5,
        SELECTED	                            = 6,
        ORDERED	                                = 7,
        ESCALATED	                            = 8,
        // job states as named by the code; the names are compared as text, so each has its own value
        New = 9,
        Forward = 10,
        Quoted = 11,
        Ordered = 12,
        Returned = 13,
        Cancelled = 14
    }

}
