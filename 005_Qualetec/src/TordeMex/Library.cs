namespace TordeMex
{
    // Each name is also the file Library/<Name>.txt the translators read, so no value has two names.
    public enum Library
    {
        Company = 0,

        Customer = 1,

        Vehicle = 2,

        VehicleMake = 3,

        VehicleModel = 4,

        Employee = 5,

        WorkOrder = 6,

        InsuranceCompany = 7,

        Invoice = 8,

        Quote = 9,

        PurchaseOrder = 10,

        Supplier = 11,

        SupplierInvoice = 12,
        
        FinanceSummary = 13
    }

}
