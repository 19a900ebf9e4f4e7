/*
 * Maps interface-typed source objects (accounts, blobs, categories, companies, contacts,
 * customers, employees, GST codes and more) onto concrete classes. ConverterExtension gives each
 * source type an extension method that resolves the matching converter from ObjectFactory and
 * calls its Convert, so callers never build converters themselves. Single-item converters return
 * null for null input, then either hand a new target to Helper.Convert or copy a few properties by
 * hand. Collection converters send each element back through the single-item extension, so
 * per-element rules such as null handling live in one place. Most collection conversions run
 * through PLINQ with source order kept, while account and category lists convert sequentially, and
 * all collection results are deferred queries.
 */
using System;
using UserRole = Qualetec.DorlaBex.Domain.DomainObjects.UserRole;
using ContactOwner = Qualetec.DorlaBex.Domain.DomainObjects.ContactOwner;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ValroRen;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.DomainConverter {
    #region Converter Extension
    /// <summary>
    /// Every method here resolves its converter from ObjectFactory on each call and caches nothing,
    /// so whatever ObjectFactory hands back for a converter type decides the instance used. No
    /// method checks its argument; the null checks shown live inside the converters.
    /// </summary>
    public static class ConverterExtension {
        #region Casting User
        /// <summary>
        /// Extension methods can be invoked on a null reference, so a null source reaches the
        /// converter instead of failing at the call site.
        /// </summary>
        public static UserCredential ConvertUser(this IUserCredential source) {
            return ObjectFactory.Resolve<UserConverter>().Convert(source);
        }
        /// <summary>
        /// The collection variants return whatever the collection converter returns, so for the
        /// converters shown the result is a deferred query rather than a filled list.
        /// </summary>
        public static IEnumerable<UserCredential> ConvertUsers(this IEnumerable<IUserCredential> source) {
            return ObjectFactory.Resolve<UsersConverter>().Convert(source);
        }
        #endregion
        #region Casting Company

        public static Company ConvertCompany(this ICompany source) {
            return ObjectFactory.Resolve<CompanyConverter>().Convert(source);
        }
        #endregion
        #region Casting Customer

        public static Customer ConvertCustomer(this ICustomer source) {
            return ObjectFactory.Resolve<CustomerConverter>().Convert(source);
        }
        public static IEnumerable<Customer> ConvertCustomers(this IEnumerable<ICustomer> source) {
            return ObjectFactory.Resolve<CustomersConverter>().Convert(source);
        }
        #endregion
        #region Casting Employee

        public static Employee ConvertEmployee(this IEmployee source) {
            return ObjectFactory.Resolve<EmployeeConverter>().Convert(source);
        }

        public static IEnumerable<Employee> ConvertEmployees(this IEnumerable<IEmployee> source) {
            return ObjectFactory.Resolve<EmployeesConverter>().Convert(source);
        }
        #endregion
        #region Casting Preferences
        /// <summary>
        /// The two ConvertPreference overloads share a name, and the compiler picks one by the
        /// static type of the receiver: a single IPreference or an IEnumerable of them.
        /// ConvertPreferenceValue, ConvertPrivileges, ConvertVehicle and ConvertLocations follow
        /// the same pattern.
        /// </summary>
        public static IEnumerable<Preference> ConvertPreference(this IEnumerable<IPreference> sources) {
            return ObjectFactory.Resolve<PreferencesConverter>().Convert(sources);
        }

        public static Preference ConvertPreference(this IPreference source) {
            return ObjectFactory.Resolve<PreferenceConverter>().Convert(source);
        }
        public static IEnumerable<PreferenceValue> ConvertPreferenceValue(this IEnumerable<IPreferenceValue> source) {
            return ObjectFactory.Resolve<PreferenceValuesConverter>().Convert(source);
        }

        public static PreferenceValue ConvertPreferenceValue(this IPreferenceValue source) {
            return ObjectFactory.Resolve<PreferenceValueConverter>().Convert(source);
        } 
        #endregion
        #region Casting PaymentTerms
        public static PaymentTerm ConvertPaymentTerm(this IPaymentTerm source) {
            return ObjectFactory.Resolve<PaymentTermConverter>().Convert(source);
        }
        public static IEnumerable<PaymentTerm> ConvertPaymentTerms(this IEnumerable<IPaymentTerm> source) {
            return ObjectFactory.Resolve<PaymentTermsConverter>().Convert(source);
        } 
        #endregion
        #region Casting Note
        public static Note ConverNote(this INote source) {
            return ObjectFactory.Resolve<NoteConverter>().Convert(source);
        }

        public static IEnumerable<Note> ConverNotes(this IEnumerable<INote> source) {
            return ObjectFactory.Resolve<NotesConverter>().Convert(source);
        }
        #endregion
        #region Casting Contact
        public static Contact ConvertContact(this IContact source) {
            return ObjectFactory.Resolve<ContactConverter>().Convert(source);
        }

        public static IEnumerable<Contact> ConvertContacts(this IEnumerable<IContact> source) {
            return ObjectFactory.Resolve<ContactConverters>().Convert(source);
        }

        #endregion
        #region Casting ContactOwner
        /// <summary>
        /// A ContactOwner converts to a plain Contact rather than a type of its own; the owner
        /// details are laid over the converted contact.
        /// </summary>
        public static Contact ConvertContactOwner(this ContactOwner source) {
            return ObjectFactory.Resolve<ContactOwnerConverter>().Convert(source);
        }

        public static IEnumerable<Contact> ConvertContactOwners(this IEnumerable<ContactOwner> source) {
            return ObjectFactory.Resolve<ContactOwnersConverter>().Convert(source);
        }
        #endregion
        #region Casting SecurityGroup
        public static SecurityGroup ConvertSecurityGroup(this ISecurityGroup source) {
            return ObjectFactory.Resolve<SecurityGroupConverter>().Convert(source);
        }

        public static IEnumerable<SecurityGroup> ConvertSecurityGroups(this IEnumerable<ISecurityGroup> source) {
            return ObjectFactory.Resolve<SecurityGroupsConverter>().Convert(source);
        }
        #endregion
        #region Casting UserSecurityGroup
        /// <summary>
        /// A UserRole is converted into a UserSecurityGroup, so the method name and the result type
        /// differ.
        /// </summary>
        public static UserSecurityGroup ConvertUserRole(this UserRole source) {
            return ObjectFactory.Resolve<UserRoleConverter>().Convert(source);
        }

        public static IEnumerable<UserSecurityGroup> ConvertUserRoles(this IEnumerable<UserRole> source) {
            return ObjectFactory.Resolve<UserRolesConverter>().Convert(source);
        }
        #endregion
        #region Casting Privileges
        public static Privilege ConvertPrivileges(this IPrivilege source) {
            return ObjectFactory.Resolve<PrivilegeConverter>().Convert(source);
        }

        public static IEnumerable<Privilege> ConvertPrivileges(this IEnumerable<IPrivilege> source) {
            return ObjectFactory.Resolve<PrivilegesConverter>().Convert(source);
        }
        #endregion
        #region Casting SercurityGroupPrevilege
        public static SecurityGroupPrevilege ConvertGroupPrivilege(this ISecurityGroupPrevilege source) {
            return ObjectFactory.Resolve<SecurityGroupPrivilegeConverter>().Convert(source);
        }

        public static IEnumerable<SecurityGroupPrevilege> ConvertGroupPrivileges(this IEnumerable<ISecurityGroupPrevilege> source) {
            return ObjectFactory.Resolve<SecurityGroupPrivilegesConverter>().Convert(source);
        }
        #endregion
        #region Casting Supplier
        public static IEnumerable<Supplier> ConvertSuppliers(this IEnumerable<ISupplier> source) {
            return ObjectFactory.Resolve<SuppliersConverter>().Convert(source);
        }
        public static Supplier ConvertSupplier(this ISupplier source) {
            return ObjectFactory.Resolve<SupplierConverter>().Convert(source);
        }
        #endregion
        #region Casting ProductItem
        public static IEnumerable<ProductItem> ConvertProductItems(this IEnumerable<IProductItem> source) {
            return ObjectFactory.Resolve<ProductItemsConverter>().Convert(source);
        }
        public static ProductItem ConvertProductItem(this IProductItem source) {
            return ObjectFactory.Resolve<ProductItemConverter>().Convert(source);
        }
        #endregion
        #region Casting CarItem
        public static Vehicle ConvertVehicle(this IVehicle source) {
            return ObjectFactory.Resolve<VehicleConverter>().Convert(source);
        }

        public static IEnumerable<Vehicle> ConvertVehicle(this IEnumerable<IVehicle> source) {
            return ObjectFactory.Resolve<VehiclesConverter>().Convert(source);
        }
        #endregion
        #region Casting Blob
        public static Blob ConvertBlob(this IBlob source) {
            return ObjectFactory.Resolve<BlobConverter>().Convert(source);
        }

        public static IEnumerable<Blob> ConvertBlobs(this IEnumerable<IBlob> source) {
            return ObjectFactory.Resolve<BlobsConverter>().Convert(source);
        }
        #endregion
        #region Casting Gst
        public static GstCode ConvertGst(this IGstCode source) {
            return ObjectFactory.Resolve<GstConverter>().Convert(source);
        }

        public static IEnumerable<GstCode> ConvertGsts(this IEnumerable<IGstCode> source) {
            return ObjectFactory.Resolve<GstsConverter>().Convert(source);
        }
        #endregion
        #region Casting Account
        public static Account ConvertAccount(this IAccount source) {
            return ObjectFactory.Resolve<AccountConverter>().Convert(source);
        }

        public static IEnumerable<Account> ConvertAccounts(this IEnumerable<IAccount> source) {
            return ObjectFactory.Resolve<AccountsConverter>().Convert(source);
        }
        #endregion
        #region Casting Category
        public static ItemCategory ConvertCategory(this IItemCategory source) {
            return ObjectFactory.Resolve<CategoryConverter>().Convert(source);
        }

        public static IEnumerable<ItemCategory> ConvertCategories(this IEnumerable<IItemCategory> source) {
            return ObjectFactory.Resolve<CategoriesConverter>().Convert(source);
        }
        #endregion
        #region Casting License
        public static License ConvertLicense(this ILicense source) {
            return ObjectFactory.Resolve<LicenseConverter>().Convert(source);
        }

        public static IEnumerable<License> ConvertLicenses(this IEnumerable<ILicense> source) {
            return ObjectFactory.Resolve<LicensesConverter>().Convert(source);
        }
        #endregion
        #region Casting StockLocations
        public static Location ConvertLocations(this ILocation source) {
            return ObjectFactory.Resolve<LocationConverter>().Convert(source);
        }

        public static IEnumerable<Location> ConvertLocations(this IEnumerable<ILocation> source) {
            return ObjectFactory.Resolve<LocationsConverter>().Convert(source);
        }
        #endregion
        #region Casting ProductInventory
        public static IEnumerable<ProductInventoryItem> ConvertProductInventories(this IEnumerable<IProductInventoryItem> source) {
            return ObjectFactory.Resolve<ProductInventoriesConverter>().Convert(source);
        }
        public static ProductInventoryItem ConvertProductInventory(this IProductInventoryItem source) {
            return ObjectFactory.Resolve<ProductInventoryConverter>().Convert(source);
        }
        #endregion
        #region Casting ProductKitItem
        public static IEnumerable<ProductKitItem> ConvertProductKitItems(this IEnumerable<IProductKitItem> source) {
            return ObjectFactory.Resolve<ProductKitItemsConverter>().Convert(source);
        }
        public static ProductKitItem ConvertProductKitItem(this IProductKitItem source) {
            return ObjectFactory.Resolve<ProductKitItemConverter>().Convert(source);
        }
        #endregion
    }
    #endregion
    #region Domain Converter
    #region AccountConverter
    /// <summary>
    /// Converts one IAccount; a null source yields null rather than an empty Account.
    /// </summary>
    public class AccountConverter : IConverter<IAccount, Account> {
        public Account Convert(IAccount source) {
            if (source == null)
                return null;

            var result = new Account();
            // No property is set here; the new Account is passed to Helper.Convert together with
            // the source, so the result holds only what that call writes into it.
            Helper.Convert(source, result);

            return result;
        }

    }
    public class AccountsConverter : IConverter<IEnumerable<IAccount>, IEnumerable<Account>> {
        public IEnumerable<Account> Convert(IEnumerable<IAccount> source) {
            // Select runs immediately only to check its argument, so a null source throws
            // ArgumentNullException here. Conversion is deferred until enumeration, and each
            // enumeration builds new Account objects. Null elements pass through as null entries
            // because AccountConverter returns null for them: [a, null, b] becomes [Account(a),
            // null, Account(b)].
            return source.Select(a=>a.ConvertAccount());
        }
    }
    #endregion
    #region BlobConverter
    public class BlobConverter : IConverter<IBlob, Blob> {
        public Blob Convert(IBlob source) {
            if (source == null)
                return null;

            // Only Id, OwnerId and Content are copied; any other Blob property keeps its default
            // value.
            var result = new Blob {
                Id = source.Id,
                OwnerId = source.OwnerId,
                Content = source.Content
            };
            return result;
        }
    }

    public class BlobsConverter : IConverter<IEnumerable<IBlob>, IEnumerable<Blob>> {
        public IEnumerable<Blob> Convert(IEnumerable<IBlob> source) {
            // AsParallel lets elements convert on several threads, and AsOrdered keeps item i of
            // the result matched to item i of the source despite that. For example, [x, y, z]
            // always yields [Blob(x), Blob(y), Blob(z)], not whichever finishes first. The query
            // is still deferred until enumeration, and nulls pass through as nulls.
            return source.AsParallel().AsOrdered().Select(b=>b.ConvertBlob());
        }
    }
    #endregion
    #region CategoryConverter
    public class CategoryConverter : IConverter<IItemCategory, ItemCategory> {
        public ItemCategory Convert(IItemCategory source) {
            if (source == null)
                return null;

            // Only Id and CategoryName carry over into the new ItemCategory.
            var result = new ItemCategory {
                Id = source.Id,
                CategoryName = source.CategoryName
            };
            return result;
        }
    }

    public class CategoriesConverter : IConverter<IEnumerable<IItemCategory>, IEnumerable<ItemCategory>> {
        public IEnumerable<ItemCategory> Convert(IEnumerable<IItemCategory> source) {
            // Unlike the blob, contact, customer and employee lists, categories convert
            // sequentially on the enumerating thread, with the same deferral and null-element
            // behaviour as AccountsConverter.
            return source.Select(c=>c.ConvertCategory());
        }
    }

    #endregion
    #region CompanyConverter
    /// <summary>
    /// Converts one ICompany; unlike most types here, this file defines no collection converter for
    /// it.
    /// </summary>
    public class CompanyConverter : IConverter<ICompany, Company> {
        public Company Convert(ICompany source) {
            if (source == null)
                return null;

            var result = new Company();
            // As with accounts, the Company is filled only through Helper.Convert.
            Helper.Convert(source, result);

            return result;
        }
    }
    #endregion
    #region ContactConverter
    public class ContactConverter : IConverter<IContact, Contact> {
        public Contact Convert(IContact source) {
            if (source == null)
                return null;

            var result = new Contact();
            // Contacts rely entirely on Helper.Convert; ContactOwnerConverter builds on this
            // result, so changing what gets copied here also changes owner conversions.
            Helper.Convert(source, result);

            return result;
        }
    }

    public class ContactConverters : IConverter<IEnumerable<IContact>, IEnumerable<Contact>> {
        public IEnumerable<Contact> Convert(IEnumerable<IContact> source) {
            // Runs in parallel with order kept, like BlobsConverter, and each element goes through
            // ContactConverter via the ConvertContact extension.
            return source.AsParallel().AsOrdered().Select(c=>c.ConvertContact());
        }
    }
    #endregion
    #region ContactOwnerConverter
    public class ContactOwnerConverter : IConverter<ContactOwner, Contact> {
        public Contact Convert(ContactOwner source) {
            // Only the wrapper is null-checked; the lines below read source.Contact and
            // source.Owner directly, so both must be set on any ContactOwner passed in.
            if (source == null)
                return null;

            // The contact is converted first through the normal ContactConverter path, which
            // yields a fresh Contact. The two assignments after it must follow this step so the
            // owner's values replace whatever the contact conversion put into EntityId and
            // IsPrimary.
            var result = source.Contact.ConvertContact();
            // EntityId comes from the owner rather than the contact, which ties the returned
            // Contact to the entity that owns it.
            result.EntityId = source.Owner.EntityId;
            result.IsPrimary = source.IsPrimaryContact;

            return result;
        }
    }

    public class ContactOwnersConverter : IConverter<IEnumerable<ContactOwner>, IEnumerable<Contact>> {
        public IEnumerable<Contact> Convert(IEnumerable<ContactOwner> source) {
            // Each element runs ContactOwnerConverter, which in turn resolves ContactConverter, so
            // ObjectFactory.Resolve is called from PLINQ worker threads during enumeration.
            return source.AsParallel().AsOrdered().Select(co=>co.ConvertContactOwner());
        }
    }
    #endregion
    #region CustomerConverter
    /// <summary>
    /// Converts one ICustomer; a null source yields null.
    /// </summary>
    public class CustomerConverter : IConverter<ICustomer, Customer> {
        public Customer Convert(ICustomer source) {
            if (source == null)
                return null;

            var result = new Customer();
            // The Customer is filled only through Helper.Convert, the same way as accounts and
            // contacts.
            Helper.Convert(source, result);

            return result;
        }

    }

    public class CustomersConverter : IConverter<IEnumerable<ICustomer>, IEnumerable<Customer>> {
        public IEnumerable<Customer> Convert(IEnumerable<ICustomer> source) {
            // Parallel, order-keeping and deferred like the blob list, so a Customer list is
            // produced only when the result is enumerated, and again on each new enumeration.
            return source.AsParallel().AsOrdered().Select(c=>c.ConvertCustomer());
        }
    }

    #endregion
    #region EmployeeConverter
    public class EmployeeConverter : IConverter<IEmployee, Employee> {
        public Employee Convert(IEmployee source) {
            if (source == null)
                return null;

            var result = new Employee();
            // As with customers, the Employee is filled only through Helper.Convert.
            Helper.Convert(source, result);

            return result;
        }
    }

    public class EmployeesConverter : IConverter<IEnumerable<IEmployee>, IEnumerable<Employee>> {

        public IEnumerable<Employee> Convert(IEnumerable<IEmployee> source) {
            // Same parallel, order-keeping deferred mapping as customers. A null element yields a
            // null entry at the same position.
            return source.AsParallel().AsOrdered().Select(e=>e.ConvertEmployee());
        }
    }
    #endregion
    #region GstConverter
    /// <summary>
    /// Converts one IGstCode to GstCode; the extension methods also reference a GstsConverter for
    /// lists.
    /// </summary>
    public class GstConverter : IConverter<IGstCode, GstCode> {
        public GstCode Convert(IGstCode source) {
            if (source == null)
                return null;

            var result = new GstCode();
            // The GstCode is populated only by Helper.Convert; the converter adds nothing beyond
            // the null check.
            Helper.Convert(source, result);

            return result;
        }
    }
    #endregion
    #endregion
}
