namespace TordeMex
{
    public enum CostingType
    {
        None = 0,

        Part = 1,
        
        Labour = 2,
        
        Outsource = 3,
        // how a line or product is costed
        FIFO = 4,
        Average = 5,
        Markup = 6
        
    }
}
