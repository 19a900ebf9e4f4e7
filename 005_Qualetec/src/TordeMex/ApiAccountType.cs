/*
 * Kinds of API account, with None as zero.
 */
namespace TordeMex
{
    public enum ApiAccountType
    {
        None = 0,

        Car = 1,

        SMS = 2
    }

}
