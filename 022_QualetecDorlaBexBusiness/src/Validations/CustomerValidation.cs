/*
 * Supplies three customer checks under the IValidation contract. Each IsValid read calls
 * CustomerRepository.FindCustomer with a FindCustomerRequest and inspects only the first returned
 * record. The code and name checks reject a value held by a different customer but let a record
 * match itself, and the not-found check requires the id to resolve to a record.
 */
using System;
using System.Linq;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Loader;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Validation;

namespace Qualetec.DorlaBex.Business.Validations
{
    public class CustomerCodeDuplicateValidation : IValidation
    {
        private Service.Common.DTO.Customer _customer;
        public CustomerCodeDuplicateValidation(Service.Common.DTO.Customer customer)
        {
            _customer = customer;
        }

        public Exception Exception
        {
            get { return new Exception("CustomerCode already exists"); }
        }

        public bool IsValid
        {
            get
            {
                // An empty or whitespace code is not checked for duplicates and passes.
                if (string.IsNullOrWhiteSpace(_customer.CustomerCode))
                    return true;

                // How CustomerCode is matched, such as whether case matters, is decided inside
                // FindCustomer, not here.
                var findRequest = new FindCustomerRequest { CustomerCode = _customer.CustomerCode };

                var customer = Repositories.CustomerRepository.FindCustomer(findRequest).Records.FirstOrDefault();
                if (customer == null)
                    return true;

                // Passes when the record found is this same customer; for example, re-saving
                // customer Id X with its unchanged code finds X itself and is allowed.
                return customer.Id == _customer.Id;
            }
        }
    }

    public class CustomerNameDuplicateValidation : IValidation
    {
        private Service.Common.DTO.Customer _customer;
        public CustomerNameDuplicateValidation(Service.Common.DTO.Customer customer)
        {
            _customer = customer;
        }

        public Exception Exception
        {
            get { return new Exception("Customer Name already exists"); }
        }

        public bool IsValid
        {
            get
            {
                // Blank names skip the lookup and pass, just as blank codes do above.
                if (string.IsNullOrWhiteSpace(_customer.CustomerName))
                    return true;

                // The name is sent as ExactCustomerName, so matching follows that request field.
                var findRequest = new FindCustomerRequest { ExactCustomerName = _customer.CustomerName };

                var customer = Repositories.CustomerRepository.FindCustomer(findRequest).Records.FirstOrDefault();
                if (customer == null)
                    return true;

                return customer.Id == _customer.Id;
            }
        }
    }
    public class CustomerNotFoundValidation : IValidation
    {
        private Guid _customerId;
        public CustomerNotFoundValidation(Guid customerId)
        {
            _customerId = customerId;
        }

        public Exception Exception
        {
            get { return new Exception("Customer not found"); }
        }

        public bool IsValid
        {
            get
            {
                var getCustomerRequest = new FindCustomerRequest { CustomerId = _customerId };
                var findCustomer = Repositories.CustomerRepository.FindCustomer(getCustomerRequest);
                var customer = findCustomer.Records.FirstOrDefault();
                // Valid only when the lookup by CustomerId returns at least one record.
                return customer != null;
            }
        }
    }
}
