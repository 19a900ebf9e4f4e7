/*
 * User categories, from General at zero to Administrator.
 */
namespace TordeMex
{
    public enum UserType
    {
        General = 0,

        Employee = 1,
        
        Server = 2,
        Administrator = 3
    }

}
