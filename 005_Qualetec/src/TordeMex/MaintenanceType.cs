/*
 * Numbers two maintenance kinds: Service as 1 and Warrant as 2.
 */
namespace TordeMex
{
    public enum MaintenanceType
    {
        Service = 1,
        Warrant = 2
    }
}
