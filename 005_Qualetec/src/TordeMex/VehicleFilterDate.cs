/*
 * Which vehicle date a filter uses, from created to next warrant.
 */
namespace TordeMex
{
    public enum VehicleFilterDate
    {
        CreatedDate = 0,

        UpdatedDate = 1,

        WofIssuedDate = 2,

        NextServiceDate = 3,

        NextWarrantDate = 4
    }

}
