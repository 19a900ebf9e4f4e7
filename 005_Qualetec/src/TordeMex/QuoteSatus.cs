/*
 * Quote states: open, rejected, accepted or expired, with None as zero.
 */
namespace TordeMex
{
    public enum QuoteSatus
    {
        None = 0,

        Open = 1,

        Rejected = 2,

        Accepted = 3,

        Expired = 4
    }

}
