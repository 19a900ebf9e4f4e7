namespace TordeMex
{
    public enum Library
    {
        CompanyLibrary = 0,

        CustomerLibrary = 1,

        VehicleLibrary = 2,

        MakeLibrary = 3,

        ModelLibrary = 4,

        EmployeeLibrary = 5,

        WorkOrderLibrary = 6,

        InsuranceLibrary = 7,

        InvoiceLibrary = 8,

        QuoteLibrary = 9,

        OrderLibrary = 10,

        SupplierLibrary = 11,

        SupplierInvoiceLibrary = 12,
        
        InvoiceStatementLibrary = 13,
        Company = CompanyLibrary, Customer = CustomerLibrary, Vehicle = VehicleLibrary, VehicleMake = MakeLibrary, VehicleModel = ModelLibrary, Employee = EmployeeLibrary, WorkOrder = WorkOrderLibrary, InsuranceCompany = InsuranceLibrary,
        Invoice = InvoiceLibrary, Quote = QuoteLibrary, PurchaseOrder = OrderLibrary, Supplier = SupplierLibrary, SupplierInvoice = SupplierInvoiceLibrary, FinanceSummary = InvoiceStatementLibrary
    }

}
