/*
 * SMS gateway choices, with None as zero.
 */
namespace TordeMex
{
    public enum SmsProvider
    {
        None = 0,

        CLICKATELL = 1,

        VODAFONENZ = 2,

        QUALETEC = 3,

        BURSTSMSNZ = 4
        

    }

}
