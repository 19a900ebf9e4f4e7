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
        ESCALATED	                            = 8
    }

}
