/*
 * Session kinds; DataEntry is another name for Desktop, and Admin for Administrator.
 */
namespace TordeMex
{
    public enum SessionType
    {
        Desktop = 0,

        Web = 1,

        Server = 2,
        DataEntry = Desktop,
        Administrator = 3, Admin = Administrator
    }

}
