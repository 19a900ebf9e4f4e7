namespace TordeMex
{
    public enum CostingType
    {
        None = 0,

        Part = 1,
        
        Labour = 2,
        
        Outsource = 3
        
    }
}
