/*
 * Declares the contact business contract: find, name-summary lookup, add, update, delete and
 * default-contact selection, each request mapped to its own response.
 */
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Business.Contract
{
    public interface IContactBusiness
    {
        FindContactResponse FindContact(FindContactRequest request);
        /// <summary>
        /// Reuses the shared FindEntitySummaryNameRequest and FindEntitySummaryNameResponse pair
        /// used by the customer and employee business contracts.
        /// </summary>
        FindEntitySummaryNameResponse FindContactNameSummary(FindEntitySummaryNameRequest request);
        AddContactResponse AddContact(AddContactRequest request);
        UpdateContactResponse UpdateContact(UpdateContactRequest request);
        DeleteContactResponse DeleteContact(DeleteContactRequest request);
        SetAsDefaultContactResponse SetAsDefaultContact(SetAsDefaultContactRequest request);
    }
}
