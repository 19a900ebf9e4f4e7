/*
 * Gathers business records and hands them to document template translation as DTOs. Most
 * Get*Object methods scan their repository for the first record whose Id equals the given Guid and
 * convert it with Helper.Convert. They return null when nothing matches. ReadCore registers the
 * shared Employee and Company entries in LibrarySources and then runs the base Translator's
 * ReadCore. Derived translators add their own entries first and then call this ReadCore. The
 * TranslatorInfo passed to the constructor supplies the ids and is released on Dispose.
 */
using System;
using System.Linq;
using System.Text;
using Qualetec.DorlaBex.Service.Common.Translators;
using static Qualetec.DorlaBex.Repository.Loader.Repositories;
using Qualetec.DorlaBex.Service.Common;
using DTO = Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Business.Translators
{
    /// <summary>
    /// Translate document template
    /// </summary>
    public class TemplateTranslator : Translator
    {
        /// <summary>
        /// Source of the login employee id and, for subclasses, the object id. Dispose sets it to
        /// null, so Info also returns null afterwards.
        /// </summary>
        private TranslatorInfo info;

        public TemplateTranslator(TranslatorInfo info)
        {
            this.info = info;
        }

        protected TranslatorInfo Info
        {
            get
            {
                return info;
            }
        }

        override protected void ReadCore()
        {
            // Guid.Empty means no logged-in employee. In that case no Employee entry is added and
            // no employee lookup runs.
            if (!Info.LoginEmployeeId.Equals(Guid.Empty))
            {
                LibrarySources.Add(TordeMex.Library.Employee, GetEmployeeObject(Info.LoginEmployeeId));
            }
            // The Company entry is added unconditionally, even if the conversion yields null.
            LibrarySources.Add(TordeMex.Library.Company, GetCompanyObject());
            // This comes last so every entry, including those a subclass adds before calling this
            // method, is registered before the base translator runs.
            base.ReadCore();
        }

        protected DTO.Company GetCompanyObject()
        {
            //get company information
            return Helper.Convert<Model.ICompany, DTO.Company>(CompanyRepository.GetCompany());
        }

        protected DTO.Vehicle GetVehicleObject(Guid vehicleId)
        {
            // If several vehicles share an Id, FirstOrDefault returns whichever the repository
            // yields first. The other lookups behave the same way.
            var vehicle = VehicleRepository.Find().FirstOrDefault(v => v.Id.Equals(vehicleId));
            if (vehicle == null)
            {
                return null;
            }
            //convert
            return Helper.Convert<Model.IVehicle, DTO.Vehicle>(vehicle);
        }

        protected DTO.Customer GetCustomerObject(Guid customerId)
        {
            // Customers, makes and models are searched through All() rather than Find(). The match
            // rule is the same: the first record with an equal Id.
            var customer = CustomerRepository.All().FirstOrDefault(c => c.Id.Equals(customerId));
            if (customer == null)
            {
                return null;
            }
            // convert Model to DTO
            return Helper.Convert<Model.ICustomer, DTO.Customer>(customer);
        }

        protected DTO.VehicleMake GetMakeObject(Guid makeId)
        {
            //get vehicle make
            var make = VehicleMakeRepository.All().FirstOrDefault(m => m.Id.Equals(makeId));
            if (make == null)
            {
                return null;
            }
            //convert
            return Helper.Convert<Model.IVehicleMake, DTO.VehicleMake>(make);
        }

        protected DTO.VehicleModel GetVehicleModelObject(Guid modelId)
        {
            // An empty id returns null without querying the repository. The other lookups still
            // scan for an empty id and find a record only if one has that Id.
            if (modelId.Equals(Guid.Empty))
            {
                return null;
            }

            var model = VehicleModelRepository.All().FirstOrDefault(vm => vm.Id.Equals(modelId));
            if (model == null)
            {
                return null;
            }
            //convert
            return Helper.Convert<Model.IVehicleModel, DTO.VehicleModel>(model);
        }

        protected DTO.Employee GetEmployeeObject(Guid employeeId)
        {
            var employee = EmployeeRepository.Find().FirstOrDefault(e => e.Id.Equals(employeeId));

            if (employee == null)
            {
                return null;
            }

            return Helper.Convert<Model.IEmployee, DTO.Employee>(employee);
        }

        protected DTO.Quote GetQuoteObject(Guid quoteId)
        {
            var quote = QuoteRepository.Find().FirstOrDefault(q => q.Id.Equals(quoteId));
            if (quote == null)
            {
                return null;
            }
            //convert
            return Helper.Convert<Model.IQuote, DTO.Quote>(quote);
        }

        protected DTO.WorkOrder GetWorkOrderObject(Guid workOrderId)
        {
            var workOrder = WorkOrderRepository.Find().FirstOrDefault(wo => wo.Id.Equals(workOrderId));
            if (workOrder == null)
            {
                return null;
            }

            return Helper.Convert<Model.IWorkOrder, DTO.WorkOrder>(workOrder);
        }

        protected DTO.InsuranceCompany GetInsuranceObject(Guid insuranceId)
        {
            var insurance = InsuranceCompany.Find().FirstOrDefault(i => i.Id.Equals(insuranceId));
            if (insurance == null)
            {
                return null;
            }

            //convert
            return Helper.Convert<Model.IInsuranceCompany, DTO.InsuranceCompany>(insurance);
        }

        protected DTO.Invoice GetInvoiceObject(Guid invoiceId)
        {
            var invoice = InvoiceRepository.Find().FirstOrDefault(i => i.Id.Equals(invoiceId));
            if (invoice == null)
            {
                return null;
            }

            //convert
            return Helper.Convert<Model.IInvoice, DTO.Invoice>(invoice);
        }

        protected DTO.PurchaseOrder GetPurchaseOrderObject(Guid purchaseOrderId)
        {
            // Unlike the other lookups, no null branch sits here, so whatever Helper.Convert does
            // with a missing record is what the caller gets.
            var purchaseOrder = PurchaseOrderRepository.Find().FirstOrDefault(po => po.Id.Equals(purchaseOrderId));

            //convert
            return Helper.Convert<Model.IPurchaseOrder, DTO.PurchaseOrder>(purchaseOrder);
        }

        protected DTO.SupplierInvoice GetSupplierInvoiceObject(Guid supplierInvoiceId)
        {
            var supplierInvoice = SupplierInvoiceRepository.Find().FirstOrDefault(si => si.Id.Equals(supplierInvoiceId));
            if (supplierInvoice == null)
            {
                return null;
            }
            // convert
            return Helper.Convert<Model.ISupplierInvoice, DTO.SupplierInvoice>(supplierInvoice);
        }

        protected DTO.Supplier GetSupplierObject(Guid supplierId)
        {
            var supplier = SupplierRepository.Find().FirstOrDefault(s => s.Id.Equals(supplierId));
            if (supplier == null)
            {
                return null;
            }

            return Helper.Convert<Model.ISupplier, DTO.Supplier>(supplier);
        }

        protected override void Dispose(bool disposing)
        {
            // The reference is dropped only on an explicit dispose (disposing true). Base disposal
            // runs afterwards in both cases.
            if (disposing && info != null)
            {
                info = null;
            }
            base.Dispose(disposing);
        }
    }
}
