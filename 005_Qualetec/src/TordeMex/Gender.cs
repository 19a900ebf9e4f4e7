/*
 * Gender choices, with Unspecified as the zero default.
 */
namespace TordeMex
{
    public enum Gender
    {
        Unspecified = 0,

        Male = 1,

        Female = 2,
    }

}
