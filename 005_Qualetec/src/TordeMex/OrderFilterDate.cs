/*
 * Which order date a filter uses: created, updated, order or promised.
 */
namespace TordeMex
{
    public enum OrderFilterDate
    {
        CreatedDate = 0,

        UpdatedDate = 1,

        OrderDate = 2,

        PromisedDate = 3
    }

}
