namespace Qualetec.DorlaBex.Business
{
    /// <summary>
    /// The basis of a GST return (FindGstReturnRequest.GstMethod): invoices raised or payments made.
    /// </summary>
    public enum GstMethodType
    {
        Invoice = 0,
        Payment = 1
    }
}
