/*
 * Static lookups that turn ids into display text for audit messages. Each method searches one
 * repository for the first matching item and returns a readable field, or "" when nothing matches,
 * so callers can format messages without null checks.
 */
using System;
using System.Linq;
using Qualetec.DorlaBex.Repository;
using Qualetec.DorlaBex.Repository.Loader;

namespace Qualetec.Auditor
{
    public static class AuditorHelper
    {
        public static string GetCustomerName(Guid customerId)
        {
            var customer = Repositories.CustomerRepository.All().FirstOrDefault(c => c.Id.Equals(customerId));
            return customer == null ? "" : customer.CustomerName;
        }

        public static string GetContactName(Guid? contactId)
        {
            // Both a missing id and Guid.Empty short-circuit to "" before any repository lookup.
            if (contactId == null||contactId.Equals(Guid.Empty))
                return "";
            var contact = Repositories.ContactRepository.All().FirstOrDefault(c => c.Id.Equals(contactId.Value));
            // The name is first and last name joined by one space.
            return contact == null ? "" : contact.FirstName + " " + contact.LastName;
        }

        public static string GetVehicle(Guid vehicleId)
        {
            var vehicle = Repositories.VehicleRepository.Find().FirstOrDefault(v=>v.Id.Equals(vehicleId));
            return vehicle==null?"":vehicle.RegistrationNo;
        }

        public static string GetPaymentTerm(Guid paymentTermId)
        {
            var paymentTerm = Repositories.PaymentTermRepository.All().FirstOrDefault(t => t.Id.Equals(paymentTermId));
            return paymentTerm == null ? "" : paymentTerm.PaymentTermName;
        }

        public static string GetInsuranceCompany(Guid? insuranceCompanyId)
        {
            // Only null is screened here; Guid.Empty still goes to the lookup and yields "" only
            // if no company has that id.
            if (insuranceCompanyId == null)
                return "";
            var company =
                Repositories.InsuranceCompany.Find().FirstOrDefault(i => i.Id.Equals(insuranceCompanyId.Value));
            return company == null ? "" : company.CompanyName;
        }

        public static string GetCustomDescription(Int32 customListId, Int32 customListType)
        {
            // Both the list id and the list type must match, since the same CustomListId can exist
            // under several types.
            var customList =
                Repositories.CustomList.Find()
                            .FirstOrDefault(
                                x => x.CustomListId == customListId && x.CustomListTypeId == customListType);

            return customList == null ? "" : customList.Description;
        }

        public static string GetNameFromEnum<TEnum>(Int32 statusId) where TEnum : IConvertible
        {
            // The IConvertible constraint also admits non-enum types such as int, so the enum
            // requirement is checked at run time.
            if (!typeof(TEnum).IsEnum)
            {
                throw new ArgumentException("TEnum must be an enumerated type");
            }
            // Enum.GetName returns null when statusId matches no defined member of TEnum.
            return Enum.GetName(typeof(TEnum), statusId);
        }
    }
}
