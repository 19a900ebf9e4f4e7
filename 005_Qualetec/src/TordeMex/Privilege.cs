/*
 * Permissions that can be granted, each a fixed number from 1 to 46, with None as zero. The names
 * after MaintenanceEmailTemplate add no new permissions: each is another name for an earlier
 * value, so checking either name tests the same permission.
 */
namespace TordeMex
{
    public enum Privilege
    {
        None = 0,

        EditPreference = 1,

        AddUser = 2,

        EditUser = 3,

        DeleteUser = 4,

        AddRole = 5,

        EditRole = 6,

        DeleteRole = 7,

        AddCustomer = 8,

        EditCustomer = 9,

        DeleteCustomer = 10,

        AddContact = 11,

        EditContact = 12,

        DeleteContact = 13,

        AddPaymentTerm = 14,

        EditPaymentTerm = 15,

        DeletePaymentTerm = 16,

        EditCompany = 17,

        AddEmployee = 18,

        EditEmployee = 19,

        DeleteEmployee = 20,

        AddSupplier = 21,

        EditSupplier = 22,

        DeleteSupplier = 23,

        AddVehicle = 24,

        EditVehicle = 25,

        DeleteVehicle = 26,

        AddQuote = 27,

        EditQuote = 28,

        DeleteQuote = 29,

        AddWorkOrder = 30,

        EditWorkOrder = 31,

        DeleteWorkOrder = 32,

        AddInvoice = 33,

        EditInvoice = 34,

        DeleteInvoce = 35,

        AddProduct = 36,

        EditProduct = 37,

        DeleteProduct = 38,

        AddOrder = 39,

        EditOrder = 40,

        DeleteOrder = 41,

        AddBill = 42,

        EditBill = 43,

        DeleteBill = 44,

        MaintenanceSMSTemplate = 45,

        MaintenanceEmailTemplate = 46,
        /// <summary>
        /// Enum.ToString on a value with several names may return any of them, so compare values,
        /// not names.
        /// </summary>
        ManagePreferences = EditPreference, ManageCompany = EditCompany, User_Add = AddUser, User_Modify = EditUser, User_Delete = DeleteUser, Role_Add = AddRole, Role_Modify = EditRole, Role_Delete = DeleteRole,
        AddPaymentTerms = AddPaymentTerm, EditPaymentTerms = EditPaymentTerm, DeletePaymentTerms = DeletePaymentTerm, Supplier_Add = AddSupplier, Supplier_Modify = EditSupplier, Supplier_Delete = DeleteSupplier,
        /// <summary>
        /// A name with a number prefix matches its value: _27_QUOTE_MNG_ADD is AddQuote, 27.
        /// </summary>
        Vehicle_Add = AddVehicle, Vehicle_Modify = EditVehicle, Vehicle_Delete = DeleteVehicle, _27_QUOTE_MNG_ADD = AddQuote, _28_QUOTE_MNG_EDIT = EditQuote, _29_QUOTE_MNG_DEL = DeleteQuote,
        /// <summary>
        /// DeleteInvoice and DeleteInvoce are the same value, 35.
        /// </summary>
        WorkOrderAdd = AddWorkOrder, WorkOrderEdit = EditWorkOrder, WorkOrderDelete = DeleteWorkOrder, DeleteInvoice = DeleteInvoce, _36_FRMPRODUCT_MNG_ADD = AddProduct, _37_FRMPRODUCT_MNG_EDIT = EditProduct, _38_FRMPRODUCT_MNG_DEL = DeleteProduct,
        /// <summary>
        /// _39_WO_MNG_ADD and its two neighbours point at the order privileges 39 to 41, not at the
        /// work order ones at 30 to 32.
        /// </summary>
        _39_WO_MNG_ADD = AddOrder, _40_WO_MNG_EDIT = EditOrder, _41_WO_MNG_DEL = DeleteOrder, SupplierInvoice_Add = AddBill, SupplierInvoice_Modify = EditBill, SupplierInvoice_Delete = DeleteBill, _45_PROVISIONSMS_MNG_ADD = MaintenanceSMSTemplate
    }

}
