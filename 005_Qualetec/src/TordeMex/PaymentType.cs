namespace TordeMex
{
    public enum PaymentType
    {
        None = 0,

        In = 1,

        Out = 2
    }

}
